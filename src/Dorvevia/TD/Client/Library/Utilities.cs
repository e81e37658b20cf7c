using System;

namespace Dorvevia.TD.Client.Library {
    /// <summary>
    /// Small helpers shared by the client library.
    /// </summary>
    public static class Utilities {
        /// <summary>
        /// Disposes an object if it is disposable; any other object, or null, is left alone.
        /// </summary>
        public static void Dispose(object value) {
            IDisposable disposable = value as IDisposable;
            if (disposable != null) {
                disposable.Dispose();
            }
        }
    }
}
