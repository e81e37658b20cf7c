/*
 * Builds, once in its constructor, a fixed list of entities, one for each row that the
 * configuration's legacy filter returns. The list is read through both the generic and non-generic
 * indexers and enumerators.
 */
using System.Collections;
using System.Collections.Generic;

using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.QC9;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// The entities for the rows that a configuration's legacy filter yields, in its order; an
    /// empty configuration yields none.
    /// </summary>
    internal class EntityList<T>: IEntityList<T> where T : class, IBaseEntity {
        private List<T> m_entities = new List<T>();

        public EntityList(IBaseFactory<T> factory, IListConfiguration configuration) {
            ListConfiguration listConfiguration = configuration as ListConfiguration;
            // An empty ListConfiguration gives an empty list without touching its filter; every
            // other configuration is read through Filter.
            if (listConfiguration != null && listConfiguration.IsEmpty) {
                return;
            }
            // Filter must implement ITDFilterProvider or the cast throws; each row's ID is turned
            // into an entity by the factory.
            foreach (IRow row in ((ITDFilterProvider)configuration.Filter).Adaptee.NewList()) {
                m_entities.Add(factory.GetEntity(row.ID));
            }
        }

        public int Count {
            get { return m_entities.Count; }
        }

        public T this[int index] {
            get { return m_entities[index]; }
        }

        /// <summary>
        /// The non-generic indexer returns the same entity, typed as object.
        /// </summary>
        object IBaseEntityList.this[int index] {
            get { return m_entities[index]; }
        }

        public IEnumerator<T> GetEnumerator() {
            return m_entities.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}
