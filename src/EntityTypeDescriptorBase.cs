using System;

using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Ota.Api;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// The base of all entity type descriptors: the names that describe an entity type.
    /// </summary>
    public abstract class EntityTypeDescriptor: IEntityTypeDescriptor {
        /// <summary>
        /// Initializes a new entity type descriptor with the given user friendly name and description field.
        /// </summary>
        /// <param name="userFriendlyName">User friendly name.</param>
        /// <param name="descriptionFieldName">Entity's field that describes an entity.</param>
        /// <param name="hasAttachmentsFieldName">Entity's field that determines whether an entity has attachments.</param>
        /// <param name="crossFilterRelatedTypes">Entity's parent and children types.</param>
        protected EntityTypeDescriptor(Noun userFriendlyName, string descriptionFieldName, string hasAttachmentsFieldName, Type[] crossFilterRelatedTypes) {
            UserFriendlyName = userFriendlyName;
            DescriptionFieldName = descriptionFieldName;
            HasAttachmentsFieldName = hasAttachmentsFieldName;
            CrossFilterRelatedTypes = crossFilterRelatedTypes;
        }

        public Noun UserFriendlyName { get; private set; }
        public string DescriptionFieldName { get; private set; }
        public string HasAttachmentsFieldName { get; private set; }
        public Type[] CrossFilterRelatedTypes { get; private set; }

        public abstract Type EntityType { get; }
        public abstract IFilter CreateFilter(IConnection connection);
        public abstract void ExecuteCodeSnippet(IGenericCodeSnippet codeSnippet);

        /// <summary>
        /// Initializes the metadata of a field of this entity type when it is created: no
        /// character is illegal in its values.
        /// </summary>
        internal void InitializeFieldMetaData(ProjectFieldMetadata fieldMetaData) {
            fieldMetaData.IllegalCharacters = string.Empty;
        }
    }

    /// <summary>
    /// Defines a skeletal implementation of <see cref="IEntityTypeDescriptor{T}"/> interface.
    /// </summary>
    /// <typeparam name="T">Entity's own type.</typeparam>
    public abstract class EntityTypeDescriptor<T>: EntityTypeDescriptor, IEntityTypeDescriptor<T> where T : class, IBaseEntity {
        protected EntityTypeDescriptor(Noun userFriendlyName, string descriptionFieldName, string hasAttachmentsFieldName, Type[] crossFilterRelatedTypes)
            : base(userFriendlyName, descriptionFieldName, hasAttachmentsFieldName, crossFilterRelatedTypes) {
        }

        /// <summary>
        /// Creates and initializes entity.
        /// </summary>
        public abstract T CreateEntity();

        public override Type EntityType {
            get { return typeof(T); }
        }

        public virtual IFactory<T> CreateFactory(IConnection connection) {
            return new Factory<T>(connection);
        }

        /// <summary>
        /// Creates new filter.
        /// </summary>
        /// <param name="connection">Underlying connection; must not be <see langword="null"/>.</param>
        public override IFilter CreateFilter(IConnection connection) {
            if (connection == null) {
                throw new ArgumentNullException("connection");
            }
            return CreateFactory(connection).NewListConfiguration().Filter;
        }

        /// <exception cref="ArgumentNullException"><paramref name="codeSnippet"/> is a <see langword="null"/> reference.</exception>
        public override void ExecuteCodeSnippet(IGenericCodeSnippet codeSnippet) {
            if (codeSnippet == null) {
                throw new ArgumentNullException("codeSnippet");
            }
            codeSnippet.Execute<T>();
        }

        /// <summary>
        /// Can be call to initialize entity before it is fetched.
        /// </summary>
        /// <remarks>Default implementation does nothing.</remarks>
        public virtual void InitializeEntity(T entity) {
        }
    }
}
