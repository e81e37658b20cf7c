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
        private DataEvents m_dataEvents = new DataEvents();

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

        /// <summary>
        /// Gets the events of this connection's entities.
        /// </summary>
        public IDataEvents DataEvents {
            get { return m_dataEvents; }
        }

        /// <summary>
        /// Creates the factory of a child entity type through its registered descriptor.
        /// </summary>
        public IFactory<C, P> GetFactory<C, P>() where C : class, IChildEntity<P> where P : class, IParentEntity<C> {
            return ((IEntityTypeDescriptor<C, P>)EntityTypeManager.GetEntityTypeDescriptor(typeof(C))).CreateFactory(this);
        }
    }
}
