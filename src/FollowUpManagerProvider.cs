using System;
using System.Runtime.InteropServices;

using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Ota.QC9;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// Provides object with ability to get an adaptee.
    /// </summary>
    internal class FollowUpManagerProvider: IFollowUpManagerProvider, IDisposable {
        private IFollowUpManager m_followUpAdaptee;

        #region IFollowUpManagerProvider methods

        /// <summary>
        /// Gets the underlying follow-up object.
        /// </summary>
        public IFollowUpManager Adaptee {
            // Null after Dispose.
            get { return m_followUpAdaptee; }
        }

        #endregion
        
        /// <summary>
        /// Initializes a new instance for the given follow-up object.
        /// </summary>
        /// <param name="followUpAdaptee">Follow-up object.</param>
        public FollowUpManagerProvider(IFollowUpManager followUpAdaptee) {
            m_followUpAdaptee = followUpAdaptee;
        }

        #region IDisposable methods

        /// <summary>
        /// Releases unmanaged resources.
        /// </summary>
        public void Dispose() {
            if (m_followUpAdaptee != null) {
                try {
                    // Releases the COM reference right away. Errors are ignored so Dispose cannot
                    // throw.
                    Marshal.ReleaseComObject(m_followUpAdaptee);
                } catch (Exception) {
                    // Ignore exceptions.
                } finally {
                    // Cleared in all cases, so a second Dispose does nothing.
                    m_followUpAdaptee = null;
                }
            }
        }

        #endregion
    }
}
