using Dorvevia.TD.Client.Ota.Api;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// The base of a caller's entity classes: an entity of a factory, identified by its id.
    /// </summary>
    public abstract class BaseEntity: IBaseEntity {
        private IBaseFactory m_factory;
        private object m_id;

        /// <summary>
        /// Binds a newly created entity to its factory and id.
        /// </summary>
        internal void Bind(IBaseFactory factory, object id) {
            m_factory = factory;
            m_id = id;
        }

        public object Id {
            get { return m_id; }
        }

        public bool IsDeleted { get; set; }

        public IBaseFactory Factory {
            get { return m_factory; }
        }
    }
}
