/*
 * Marks a connection as an API client by passing the identification and a key to set_ClientType.
 * The key is the MD5 hash of the UTF-8 text "(class id)" followed by the identification, and the
 * connection must be a Connection or the cast throws.
 */
using System;

using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Library.Ax;
using Dorvevia.TD.Client.Ota.QC9;
using Dorvevia.TD.Client.Ota.Api;

namespace Dorvevia.TD.Client.Ota.Core {
    public class Authentication {
        /// <summary>
        /// Authenticates this connection as API connection. By providing some identification.
        /// </summary>
        /// <param name="identification">String used for authentication.</param>
        public static void AuthenticateConnection(string identification, IConnection connection) {
            // Lower-casing applies to the whole parenthesized text, so the hash depends on this
            // exact form.
            string classId = string.Format("({0})", AxUtilities.GetClassId(typeof(ITDConnection)).ToString()).ToLower();
            byte[] identificationAsBytes = System.Text.Encoding.UTF8.GetBytes(classId + identification);
            var key = FormatterConverterEx.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(identificationAsBytes));
            ((Connection)connection).TDConnection.set_ClientType(identification, key);
        }
    }
}
