using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.Data;
using Dorvevia.TD.Client.Ota.QC9;
using IBaseFactory = Dorvevia.TD.Client.Ota.Api.IBaseFactory;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// Typed factory that wraps a server factory object. Its own extensions are keyed by the
    /// untyped IBaseFactory.
    /// </summary>
    public abstract class BaseFactory<T>: AggregationSupport<IBaseFactory>, IBaseFactory<T>, IBaseFactoryProvider 
        where T : class, IBaseEntity
    {
        private IConnection m_connection;
        protected QC9.IBaseFactory m_adaptee;

        /// <summary>
        /// Field names are compared without regard to case, so a lookup for "ts_name" also finds
        /// "TS_NAME". A duplicate name from the server makes Add throw.
        /// </summary>
        private BaseDictionary<string, IFieldMetadata> m_projectFieldsMetadata = new BaseDictionary<string, IFieldMetadata>(StringComparer.InvariantCultureIgnoreCase);

        private void InitializeProjectFieldsMetaData(QC9.IBaseFactory baseFactory) {
            // Fetch project fields metadata.
            foreach (ITDField item in (QC9.IList)baseFactory.Fields) {                
                IFieldProperty fieldProperty = (IFieldProperty)item.Property;
                if (fieldProperty != null) {
                    // Only system fields and active user fields are exposed; inactive user fields
                    // and fields without properties are skipped.
                    if (fieldProperty.IsSystem || fieldProperty.IsActive) {
                        m_projectFieldsMetadata.Add(item.Name, new ProjectFieldMetadata(item, this));
                    }
                }
            }
        }

        protected BaseFactory(IConnection connection, QC9.IBaseFactory adaptee, IEnumerable<IAggregatedExtension<IBaseFactory>> extensions) {
            m_connection = connection;

            if (adaptee != null) {
                m_adaptee = adaptee;
            } else {
                // When no server object is passed, the legacy factory for T is taken from the
                // connection. This requires the connection to implement ITDConnectedObject.
                m_adaptee = EntityTypeManager.GetLegacyEntityTypeDescriptor<T>().GetLegacyFactory(((ITDConnectedObject)connection).TDConnection);
            }
            // Metadata is loaded before extensions are initialized, so extensions can read
            // FieldsMetaData from Initialize().
            InitializeProjectFieldsMetaData(m_adaptee);
            // This must be the last constructor step so extensions see a fully built factory.
            InitializeAggregationSupport(extensions);
        }

        #region IFactory<T> Members

        /// <summary>
        /// Deletes an entity.
        /// </summary>
        /// <param name="entity">The entity to delete.</param>
        public void DeleteEntity(T entity) {
            DeleteEntity(entity, true);
        }

        /// <summary>
        /// Deletes an entity.
        /// </summary>
        /// <param name="entity">The entity to delete.</param>
        /// <param name="cancelable">Sets whether entity deletion should be cancelable.</param>
        public void DeleteEntity(T entity, bool cancelable) {

            DataEvents dataEvents = (DataEvents)Connection.DataEvents;
            // Listeners may veto deletion here. If so, nothing has been removed yet on the server.
            dataEvents.AssertItemDeletionAllowed(this, entity, cancelable);

            // Remove an item.
            object id = entity.Id;
            // The server removal comes before local marking, so a failed removal leaves the entity
            // unmarked and raises no Deleted event.
            m_adaptee.RemoveItem(id);

            // Entity was marked as deleted.
            entity.IsDeleted = true;

            // Alert that entity has been deleted.
            dataEvents.OnDeleted(Connection, this, id);
        }

        /// <summary>
        /// Deletes entities. If entity deletion is cancelled for one entity in the list, deletion of all entities will be cancelled.
        /// </summary>
        /// <param name="entities">The list of entities to be deleted.</param>
        /// <returns>Number of entities not deleted.</returns>
        /// <exception cref="EntityBatchDeletionException">Some entities were not deleted. Inspect <see cref="EntityBatchDeletionException.EntitiesStatus"/> to decide what to do next.</exception>
        public int DeleteList(IEntityList<T> entities) {
            // An empty or null list returns 0 without raising events, since there is nothing to
            // delete.
            if (entities == null || entities.Count <= 0) {
                return 0;
            }

            return InternalDeleteList(entities);
        }

        /// <summary>
        /// Creates a new empty entity list.
        /// </summary>
        /// <returns>Newly created entity list.</returns>
        public IEntityList<T> NewEmptyList() {
            return InternalNewEmptyList();
        }

        /// <summary>
        /// Creates a list of entities using the specified list configuration. This method has no side effects. 
        /// </summary>
        /// <param name="configuration">Contains the configuration for the list.</param>
        /// <returns>A list that contains entities based on the provided configuration.</returns>
        /// <exception cref="ArgumentException">Entity types of factories differ.</exception>
        public virtual IEntityList<T> NewList(IListConfiguration configuration) {
            // Rejects a configuration built for a different entity type before the list is
            // created.
            AssertCompatibleFactory(configuration.Factory);
            return new EntityList<T>(this, configuration);
        }

        /// <summary>
        /// Retrieves a specific entity identified by its ID.
        /// </summary>
        /// <param name="id">The entity ID.</param>
        /// <returns>The specified entity.</returns>
        /// <remarks>This method does not take any additions.</remarks>
        public T GetEntity(object id) {
            return InternalGetEntity(id, null);
        }

        /// <summary>
        /// Retrieves a specific entity identified by its ID.
        /// </summary>
        /// <param name="id">Entity ID.</param>
        /// <param name="initializeEntity">Delegate that can assist in type specific entity initialization.</param>
        /// <returns>The specified entity.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="id"/> is <see langword="null"/>.</exception>
        /// <remarks>Initialization delegate is always called when an attempt to create new instance was made,
        /// either because <paramref name="id"/> was specified or new list configuration was requested.
        /// </remarks>
        public T GetEntity(object id, InitializeEntityDelegate<T> initializeEntity) {
            return InternalGetEntity(id, initializeEntity);
        }

        #endregion

        #region IBaseFactory Members

        /// <summary>
        /// Gets a dictionary of metadata. Keys hold data on metadata in the dictionary value.
        /// </summary>
        public IDictionary<string, IFieldMetadata> FieldsMetaData {
            // Callers get a read-only view; the entries themselves can still change, as
            // AttachmentFactory does.
            get { return m_projectFieldsMetadata.AsReadOnly(); }
        }

        /// <summary>
        /// Gets the underlying connection.
        /// </summary>
        public IConnection Connection {
            get { return m_connection; }
            private set { m_connection = value; }
        }

        /// <summary>
        /// Creates a new list configuration. This method has no side effects.
        /// </summary>
        /// <returns>Newly created configuration.</returns>
        /// <remarks>Methods that use this configuration are responsible for correct disposal of an object.</remarks>
        public IListConfiguration NewListConfiguration() {
            // Each configuration wraps the server filter object as currently set.
            return new ListConfiguration(this, (ITDFilter)m_adaptee.Filter);
        }

        #endregion

        #region IBaseFactory Members

        /// <summary>
        /// Gets the type of the entity this factory operates with.
        /// </summary>
        public Type EntityType {
            get { return typeof(T); }
        }

        /// <summary>
        /// Creates a new empty list.
        /// </summary>
        IBaseEntityList IBaseFactory.NewEmptyList() {
            return InternalNewEmptyList();
        }

        /// <summary>
        /// Retrieves a specific entity identified by its ID.
        /// </summary>
        /// <param name="id">The entity ID.</param>
        /// <returns>The specified entity.</returns>
        /// <remarks>This method does not take any additions.</remarks>
        IBaseEntity IBaseFactory.GetEntity(object id) {
            return InternalGetEntity(id, null);
        }

        /// <summary>
        /// Retrieves a specific entity identified by its ID.
        /// </summary>
        /// <param name="id">Entity ID.</param>
        /// <param name="initializeEntity">Delegate that can assist in type specific entity initialization.</param>
        /// <returns>The specified entity.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="id"/> is <see langword="null"/>.</exception>
        /// <remarks>Initialization delegate is always called when an attempt to create new instance was made,
        /// either because <paramref name="id"/> was specified or new list configuration was requested.
        /// </remarks>
        IBaseEntity IBaseFactory.GetEntity(object id, InitializeEntityDelegate initializeEntity) {
            // Adapts the untyped delegate to the typed one so both overloads share one creation
            // path.
            return InternalGetEntity(
                id,
                delegate(T entity) {
                    // A null initializeEntity would only fail here, when the entity is created.
                    initializeEntity(entity);
                }
            );
        }

        /// <summary>
        /// Deletes an entity. Default entity deletion is cancelable.
        /// </summary>
        /// <param name="entity">The entity to be deleted.</param>
        /// <exception cref="ArgumentNullException"><paramref name="entity"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">Invalid argument entity type.</exception>
        public void DeleteEntity(IBaseEntity entity) {
            DeleteEntity(entity, true);
        }

        /// <summary>
        /// Deletes an entity.
        /// </summary>
        /// <param name="entity">The entity to be deleted.</param>
        /// <param name="cancelable">Sets whether the entity deletion is cancelable.</param>
        /// <exception cref="ArgumentNullException"><paramref name="entity"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">Invalid argument entity type.</exception>
        public void DeleteEntity(IBaseEntity entity, bool cancelable) {
            if (entity == null) {
                throw new ArgumentNullException("entity");
            }

            // Factories are compared by entity type, not identity, so an entity from another
            // factory of the same type is accepted.
            if (entity.Factory.EntityType != EntityType) {
                throw new ArgumentException(string.Format(Strings.EntityTypeMismatchError, entity.Factory.EntityType.FullName, EntityType.FullName));
            }

            DeleteEntity((T)entity, cancelable);
        }

        /// <summary>
        /// Deletes entities. If deletion is cancelled for one entity, deletion of all entities will be cancelled.
        /// </summary>
        /// <param name="entities">The list of entities to be deleted.</param>
        /// <returns>Number of entities not deleted.</returns>
        /// <exception cref="EntityBatchDeletionException">Some entities were not deleted. Inspect <see cref="EntityBatchDeletionException.EntitiesStatus"/> to decide what to do next.</exception>
        public int DeleteList(IBaseEntityList entities) {
            // Returns before Convert, which reads item 0 and would fail on an empty list.
            if (entities == null || entities.Count <= 0) {
                return 0;
            }

            IEntityList<T> convertedEntities = Convert(entities);

            return InternalDeleteList(convertedEntities);

        }

        #endregion

        #region IBaseFactoryProvider Members

        QC9.IBaseFactory IBaseFactoryProvider.Adaptee {
            get { return m_adaptee; }
        }

        #endregion

        /// <summary>
        /// Converts base list to list of entity type.
        /// </summary>
        /// <param name="baseEntityList">The base entity list to convert.</param>
        /// <returns>Converted entity typed list.</returns>
        /// <exception cref="ArgumentException">Base entity list could not be converted to an entity list specialized for <typeparamref name="T"/>.</exception>
        private IEntityList<T> Convert(IBaseEntityList baseEntityList) {
            IEntityList<T> entityList = baseEntityList as IEntityList<T>;
            if (entityList == null) {
                Type found;
                // Determine the found type from the first item.
                IBaseEntity sampleEntity = baseEntityList[0] as IBaseEntity;
                if (sampleEntity == null) {
                    found = baseEntityList[0].GetType();
                } else {
                    found = sampleEntity.Factory.EntityType;
                }
                throw new ArgumentException(string.Format(Strings.EntityListMismatchError, found.FullName, EntityType.FullName));
            }
            return entityList;
        }

        /// <summary>
        /// Deletes entities. 
        /// </summary>
        /// <param name="entities">The list of entities to be deleted.</param>
        /// <returns>Number of entities not deleted.</returns>
        /// <exception cref="EntityBatchDeletionException">Some entities were not deleted. Inspect <see cref="EntityBatchDeletionException.EntitiesStatus"/> to decide what to do next.</exception>
        private int InternalDeleteList(IEntityList<T> entities) {
            DataEvents dataEvents = (DataEvents)Connection.DataEvents;
            CancelEntityBatchEventArgs message;

            // A non-null message means a listener replaced the set of entities to delete; its IDs
            // take over from the requested list.
            dataEvents.AssertItemsDeletionAllowed(this, entities, out message);

            object[] ids;

            if (message == null) {
                // Generate ID list.
                ids = new object[entities.Count];
                for (int i = 0; i < ids.Length; i++) {
                    ids[i] = entities[i].Id;
                }
            } else {
                // Use IDs from replaced args.
                ids = new object[message.Entities.Count];
                for (int i = 0; i < ids.Length; i++) {
                    ids[i] = ((IBaseEntity)message.Entities[i]).Id;
                }
            }

            // When listeners clear the list, nothing reaches the server and no batch event is
            // raised.
            if (ids.Length > 0) {
                m_adaptee.RemoveItem(ids);
                dataEvents.OnBatchDeleted(this, entities, message);
            }

            // For example, 5 requested and 3 deleted returns 2. This assumes the replacement list
            // is no longer than the input.
            return entities.Count - ids.Length;
        }

        private IEntityList<T> InternalNewEmptyList() {
            ITDFilter filter = (ITDFilter)m_adaptee.Filter;
            // The third argument marks the configuration as empty. It goes through NewList, so
            // overrides also apply to empty lists.
            return NewList(new ListConfiguration(this, filter, true));
        }

        /// <summary>
        /// Fetches an item identified by its ID.
        /// </summary>
        /// <param name="id">ID of an item.</param>
        /// <param name="initializeEntity">Delegate that can assist in type specific entity initialization.</param>
        /// <exception cref="ArgumentNullException"><paramref name="id"/> is <see langword="null"/>.</exception>
        /// <returns>Type-specific item.</returns>
        /// <remarks>Initialization delegate is always called when an attempt to create new instance was made,
        /// either because <paramref name="id"/> was specified or new list configuration was requested.
        /// </remarks>
        private T InternalGetEntity(object id, InitializeEntityDelegate<T> initializeEntity) {
            // Null IDs are rejected here, so every GetEntity overload throws before any entity is
            // created.
            if (id == null) {
                throw new ArgumentNullException("id");
            }

            return EntityTypeManager.CreateEntity<T>(this, id, initializeEntity);
            
        }

        /// <summary>
        /// Checks whether the supplied factory produces same entity type.
        /// </summary>
        /// <param name="factory">The factory to check for compatibility.</param>
        /// <exception cref="ArgumentException">The supplied factory is incompatible.</exception>
        protected void AssertCompatibleFactory(IBaseFactory factory) {
            // Compares entity types, so two factory instances for the same type count as
            // compatible.
            if (factory.EntityType != EntityType) {
                throw new ArgumentException(Strings.IncompatibleFactoryError);
            }
        }

        #region CreateEntity

        /// <summary>
        /// Enumerates delegates that create entity instance.
        /// </summary>
        /// <returns>Newly created entity.</returns>
        protected delegate T EntityCreatorDelegate();

        /// <summary>
        /// Generic template method that creates a new emptity.
        /// </summary>
        /// <param name="entityCreator">Method that creates a new entity.</param>
        /// <returns>Newly created entity.</returns>
        protected T NewEntity(EntityCreatorDelegate entityCreator) {
            DataEvents dataEvents = (DataEvents)Connection.DataEvents;
            // The addition check runs before creation, so a veto means the creator delegate is
            // never called.
            dataEvents.AssertItemAdditionAllowed(this, this);

            T entity = entityCreator();

            // The Added event fires only after the creator returns. If it throws, no event is
            // raised.
            dataEvents.OnAdded(Connection, this, entity);

            return entity;
        }

        #endregion
    }
}
