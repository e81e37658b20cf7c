/*
 * Checks that each AuthenticateConnection call gives the project one client type, in call order.
 * The key of each is the uppercase hex MD5 of the UTF-8 text made of the legacy connection
 * interface's GUID, lowercased and in parentheses, followed by the identification.
 */
using System.Security.Cryptography;
using System.Text;
using Dorvevia.TD.Client.Ota.QC9;
using Xunit;

namespace Dorvevia.TD.Client.Ota.Core.Tests {
    public class AuthenticationTests {
        [Fact]
        public void EachIdentificationIsSentWithTheMd5OfClassIdAndIdentification() {
            var project = new TDConnection();
            var connection = new Connection(project, null);
            Authentication.AuthenticateConnection("first", connection);
            Authentication.AuthenticateConnection("second", connection);

            string classId = "(" + typeof(ITDConnection).GUID.ToString().ToLower() + ")";
            Assert.Equal(2, project.ClientTypes.Count);
            foreach (var sent in project.ClientTypes) {
                byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(classId + sent.Key));
                // Convert.ToHexString writes uppercase digits, so the key must match that case
                // exactly.
                Assert.Equal(System.Convert.ToHexString(hash), sent.Value);
            }
            Assert.Equal(new[] { "first", "second" }, project.ClientTypes.ConvertAll(pair => pair.Key));
        }
    }
}
