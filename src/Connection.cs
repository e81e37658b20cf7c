using System.Collections.Generic;

using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.QC9;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// Exposes the wrapped legacy connection.
    /// </summary>
    internal interface ITDConnectedObject {
        ITDConnection TDConnection { get; }
    }

    /// <summary>
    /// A connection to a project over the legacy connection; an aggregation owner for extensions
    /// of the connection.
    /// </summary>
    public class Connection: AggregationSupport<IConnection>, IConnection, ITDConnectedObject {
        private ITDConnection m_tdConnection;

        public Connection(ITDConnection tdConnection, IEnumerable<IAggregatedExtension<IConnection>> extensions) {
            m_tdConnection = tdConnection;
            InitializeAggregationSupport(extensions);
        }

        /// <summary>
        /// Gets the wrapped legacy connection.
        /// </summary>
        public ITDConnection TDConnection {
            get { return m_tdConnection; }
        }
    }
}
