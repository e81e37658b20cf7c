using System;

using Dorvevia.TD.Client.Ota.Core;
using Dorvevia.TD.Client.Ota.QC9;

namespace Dorvevia.TD.Client.Ota.Example {
    /// <summary>
    /// Connects the library to a small in-memory project (the stand-in of stubs/) and uses it.
    /// </summary>
    static class Program {
        static void Main() {
            TDConnection project = new TDConnection();
            Connection connection = new Connection(project, null);

            Authentication.AuthenticateConnection("example-client", connection);
            foreach (var clientType in project.ClientTypes) {
                Console.WriteLine("client type: {0}, key {1}", clientType.Key, clientType.Value);
            }
        }
    }
}
