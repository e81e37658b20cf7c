/*
 * Builds the attachment factory for one owning entity. When the owner's connection may not modify
 * the owner's has-attachments field, the constructor marks every field's metadata read-only so no
 * attachment field can be edited through this factory.
 */
using System;
using System.Collections.Generic;

using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.QC9;

namespace Dorvevia.TD.Client.Ota.Core {
    internal class AttachmentFactory : Factory<IAttachment> {
        public AttachmentFactory(IConnection connection, QC9.IBaseFactory adaptee, IBaseEntity owner) : base(connection, adaptee) {
            // Runs after the base constructor, so the field metadata it changes already exists.
            UpdateFieldMetadataDictionary(owner);
        }

        /// <summary>
        /// Sets all fields in field metadata dictionary to read-only, if owner have no rights to 
        /// attach a file. 
        /// </summary>
        /// <param name="owner">Owner of the attachment.</param>
        private void UpdateFieldMetadataDictionary(IBaseEntity owner) {
            // The owner's entity type gives both descriptors: the legacy one supplies the table
            // name, and the other supplies the has-attachments field name. The permission check
            // needs both.
            Type ownerType = owner.Factory.EntityType;
            IEntityTypeDescriptor ownerDesc = EntityTypeManager.GetEntityTypeDescriptor(ownerType);
            ILegacyEntityTypeDescriptor ownerDescLeg = EntityTypeManager.GetLegacyEntityTypeDescriptor(ownerType);
            bool canModifyAttachmentsField = EntityUtilities.Legacy.CanModifyField(owner.Factory.Connection, ownerDescLeg.TableName, ownerDesc.HasAttachmentsFieldName);
            if (canModifyAttachmentsField) {
                return;
            }
            foreach (KeyValuePair<string, IFieldMetadata> entry in FieldsMetaData) {
                // The cast requires each metadata entry to be a ProjectFieldMetadata; any other
                // type throws InvalidCastException.
                ProjectFieldMetadata fieldMetaData = (ProjectFieldMetadata)entry.Value;
                fieldMetaData.ForceReadOnly = true;
            }
        }
    }
}
