using System;
using System.Collections.Generic;

using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Ota.Api;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// The base of a caller's entity classes: an entity of a factory, identified by its id.
    /// </summary>
    public abstract class BaseEntity: IBaseEntity {
        private IBaseFactory m_factory;
        private object m_id;
        private EntityEvents m_events = new EntityEvents();
        private IEntityMetadata m_metadata;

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

        public IEntityEvents Events {
            get { return m_events; }
        }

        /// <summary>
        /// Gets this entity's own metadata, made on first use from the factory's.
        /// </summary>
        public IEntityMetadata Metadata {
            get {
                if (m_metadata == null) {
                    m_metadata = new EntityMetadata(this);
                }
                return m_metadata;
            }
        }

        /// <summary>
        /// Stores a field's value in the entity's row. The value is stored as given: no conversion
        /// is made here, whatever <paramref name="convert"/> and <paramref name="provider"/> say.
        /// </summary>
        internal void SetFieldValue(IFieldMetadata field, object value, bool convert, IFormatProvider provider) {
            ((IBaseFactoryProvider)m_factory).Adaptee[m_id][field.Name] = value;
        }
    }

    /// <summary>
    /// The events of one entity.
    /// </summary>
    public class EntityEvents: IEntityEvents {
        public event MetaDataChangedEventHandler MetaDataChanged;

        internal void OnMetaDataChanged(object sender, IFieldMetadata field) {
            if (MetaDataChanged != null) {
                MetaDataChanged(sender, field);
            }
        }
    }

    /// <summary>
    /// An entity's own copy of each field's metadata of its factory, found without regard to case.
    /// </summary>
    internal class EntityMetadata: IEntityMetadata {
        private IDictionary<string, IFieldMetadata> m_fields;

        public EntityMetadata(IBaseEntity entity) {
            BaseDictionary<string, IFieldMetadata> fields = new BaseDictionary<string, IFieldMetadata>(StringComparer.InvariantCultureIgnoreCase);
            foreach (KeyValuePair<string, IFieldMetadata> entry in entity.Factory.FieldsMetaData) {
                fields.Add(entry.Key, new FieldMetaData(entity, (ProjectFieldMetadata)entry.Value));
            }
            m_fields = fields.AsReadOnly();
        }

        public IDictionary<string, IFieldMetadata> Fields {
            get { return m_fields; }
        }
    }
}
