using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.QC9;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// Defines a skeletal implementation of <see cref="IEntityTypeDescriptor{T}"/> interface.
    /// </summary>
    /// <typeparam name="C">Entity's own type.</typeparam>
    /// <typeparam name="P">Entity's parent type.</typeparam>
    /// <typeparam name="Impl">Entity's implementation type.</typeparam>
    public class EntityTypeDescriptorImpl<C, P, Impl> : EntityTypeDescriptor<C, P> 
        where C : class, IChildEntity<P> 
        where P : class, IParentEntity<C>
        where Impl : C, new() 
    {
        public EntityTypeDescriptorImpl(Noun userFriendlyName, string descriptionFieldName, string hasAttachmentsFieldName, System.Type[] crossFilterRelatedTypes) 
            : base(userFriendlyName, descriptionFieldName, hasAttachmentsFieldName, crossFilterRelatedTypes) {
        }

        public override C CreateEntity() {
            // Returns a new instance on every call. Impl needs a public parameterless constructor.
            return new Impl();
        }
    }
}
