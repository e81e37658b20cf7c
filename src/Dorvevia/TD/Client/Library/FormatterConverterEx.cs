using System;

namespace Dorvevia.TD.Client.Library {
    /// <summary>
    /// Conversions of values to text.
    /// </summary>
    public static class FormatterConverterEx {
        /// <summary>
        /// Writes bytes as hexadecimal text, two upper-case digits a byte.
        /// </summary>
        public static string ToString(byte[] bytes) {
            return Convert.ToHexString(bytes);
        }
    }
}
