/*
 * Root node for hosts. It is a HostValueNode over the given host and parent that also exposes a
 * HostList as its list type.
 */
using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.QC9;

namespace Dorvevia.TD.Client.Ota.Core {
    internal class HostRootValueNode: HostValueNode, IRootValueNode {
        /// <summary>
        /// Created with the node and shared by every ListType read.
        /// </summary>
        private IListType m_listType = new HostList();

        public HostRootValueNode(IHost host, IValueNode parent)
            : base(host, parent) {
           
        }

        #region IRootValueNode Members

        /// <summary>
        /// Returns an instance of <see cref="IHostList"/>.
        /// </summary>
        public IListType ListType {
            get { return m_listType; }
        }

        #endregion
    }
}
