using System;

namespace Dorvevia.TD.Client.Library {
    /// <summary>
    /// Base for objects that release resources: Dispose() calls the virtual Dispose(bool) with
    /// <see langword="true"/>, which derived classes override and chain to.
    /// </summary>
    public abstract class DisposableObject: IDisposable {
        public void Dispose() {
            Dispose(true);
        }

        /// <summary>
        /// Releases resources; the base class holds none.
        /// </summary>
        /// <param name="disposing"><see langword="true"/> when called from Dispose().</param>
        protected virtual void Dispose(bool disposing) {
        }
    }
}
