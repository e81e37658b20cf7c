using System;

namespace Dorvevia.TD.Client.Library.Ax {
    /// <summary>
    /// Helpers for COM types.
    /// </summary>
    public static class AxUtilities {
        /// <summary>
        /// The class ID of a COM type: its Guid attribute, or the ID the runtime gives it.
        /// </summary>
        public static Guid GetClassId(Type type) {
            return type.GUID;
        }
    }
}
