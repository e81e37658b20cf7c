using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.QC9;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// Defines a skeletal implementation of <see cref="IEntityTypeDescriptor{T}"/> interface.
    /// </summary>
    /// <typeparam name="T">Entity's own type.</typeparam>
    /// <typeparam name="Impl">Entity's implementation type.</typeparam>
    public class EntityTypeDescriptorImpl<T, Impl> : EntityTypeDescriptor<T> 
        where T : class, IBaseEntity 
        where Impl : T, new() 
    {
        public EntityTypeDescriptorImpl(Noun userFriendlyName, string descriptionFieldName, string hasAttachmentsFieldName, System.Type[] crossFilterRelatedTypes) 
            : base(userFriendlyName, descriptionFieldName, hasAttachmentsFieldName, crossFilterRelatedTypes) {
        }

        public override T CreateEntity() {
            // Returns a new instance on every call. Impl needs a public parameterless constructor.
            return new Impl();
        }
    }
}
