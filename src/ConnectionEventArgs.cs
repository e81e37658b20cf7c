using System;

namespace Dorvevia.TD.Client.Ota.Core
{
    /// <summary>
    /// Connection event argument.
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        /// <summary>
        /// Connection.
        /// </summary>
        public readonly Dorvevia.TD.Client.Ota.Api.IConnection Connection;

        /// <summary>
        /// Connection constructor.
        /// </summary>
        /// <param name="connection">connection</param>
        public ConnectionEventArgs(Dorvevia.TD.Client.Ota.Api.IConnection connection)
        {
            // The field is readonly, so the connection is fixed when the event arguments are
            // created.
            Connection = connection;
        }
    }
}
