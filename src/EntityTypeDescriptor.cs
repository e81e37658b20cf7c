using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.QC9;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// Defines a skeletal implementation of <see cref="IEntityTypeDescriptor{T}"/> interface.
    /// </summary>
    /// <typeparam name="C">Entity's own type.</typeparam>
    /// <typeparam name="P">Entity's parent type.</typeparam>
    public abstract class EntityTypeDescriptor<C, P> : EntityTypeDescriptor, IEntityTypeDescriptor<C, P> 
        where C: class, IChildEntity<P> 
        where P: class, IParentEntity<C> 
    {
        #region Object creation

        /// <summary>
        /// Creates and initializes entity.
        /// </summary>
        /// <returns>Created entity.</returns>
        public abstract C CreateEntity();

        #endregion

        /// <summary>
        /// Initializes a new entity type descriptor with the given user friendly name and description field.
        /// </summary>
        /// <param name="userFriendlyName">User friendly name.</param>
        /// <param name="descriptionFieldName">Entity's field that describes an entity.</param>
        /// <param name="hasAttachmentsFieldName">Entity's field that determines whether an entity has attachments.</param>
        /// <param name="crossFilterRelatedTypes">Entity's parent and children types.</param>
        protected EntityTypeDescriptor(Noun userFriendlyName, string descriptionFieldName, string hasAttachmentsFieldName, System.Type[] crossFilterRelatedTypes)
            : base(userFriendlyName, descriptionFieldName, hasAttachmentsFieldName, crossFilterRelatedTypes) {
        }

        #region IEntityTypeDescriptor members

        /// <summary>
        /// Returns underlying entity type.
        /// </summary>
        public override System.Type EntityType {
            get { return typeof(C); }
        }

        /// <summary>
        /// Creates a new factory.
        /// </summary>
        /// <param name="connection">Underlying connection.</param>
        /// <returns>A new factory.</returns>
        IFactory<C> IEntityTypeDescriptor<C>.CreateFactory(IConnection connection) {
            // The explicit single-type interface goes through the virtual CreateFactory, so both
            // paths create the same kind of object.
            return CreateFactory(connection);
        }

        /// <summary>
        /// Creates a new factory for child entities of a parent.
        /// </summary>
        /// <param name="connection">Underlying connection.</param>
        /// <returns>A new factory.</returns>
        public virtual IFactory<C, P> CreateFactory(IConnection connection) {
            // Virtual so descriptors can supply a specialized factory.
            return new Factory<C, P>(connection);
        }

        /// <summary>
        /// Creates new filter.
        /// </summary>
        /// <param name="connection">Underlying connection; must not be <see langword="null"/>.</param>
        /// <returns>A new filter.</returns>
        public override IFilter CreateFilter(IConnection connection) {
            if (connection == null) {
                throw new System.ArgumentNullException("connection");
            }

            // Builds a throwaway configuration only to obtain its filter; no list is fetched.
            return connection.GetFactory<C, P>().NewListConfiguration().Filter;
        }

        /// <summary>
        /// Executes code snippet.
        /// </summary>
        /// <param name="codeSnippet">A code snippet to be executed.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="codeSnippet"/> is a <see langword="null"/> reference.</exception>
        public override void ExecuteCodeSnippet(IGenericCodeSnippet codeSnippet) {
            if (codeSnippet == null) {
                throw new System.ArgumentNullException("codeSnippet");
            }
            // Passes both type parameters to the snippet, so it can run typed code without
            // reflection.
            codeSnippet.Execute<C, P>();
        }

        /// <summary>
        /// Can be call to initialize entity before it is fetched.
        /// </summary>
        /// <param name="entity">Entity to initialize.</param>
        /// <remarks>Default implementation does nothing.</remarks>
        public virtual void InitializeEntity(C entity) { 
        }

        #endregion
    }
}
