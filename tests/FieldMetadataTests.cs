/*
 * Checks the field metadata a defect factory builds from the BUG table that Project sets up. It
 * covers which fields are kept, how each legacy type code and property carries over, and that the
 * setters refuse changes. The default metadata object is checked separately as the empty,
 * read-only string field.
 */
using System;
using System.Linq;
using Dorvevia.TD.Client.Ota.Api;
using Xunit;

namespace Dorvevia.TD.Client.Ota.Core.Tests {
    public class FieldMetadataTests {
        [Fact]
        public void FactoryHoldsSystemAndActiveUserFieldsInAReadOnlyView() {
            var fields = new Project().NewDefectFactory().FieldsMetaData;
            // BG_USER_01, which is neither active nor system, and BG_NO_PROPERTY, which has no
            // properties, are left out. BG_CLOSED stays because it is a system field, though it is
            // not active.
            Assert.Equal(new[] { "BG_BUG_ID", "BG_CLOSED", "BG_DESCRIPTION", "BG_DETECTED", "BG_SUMMARY", "BG_USERS" }, fields.Keys.OrderBy(k => k));
            // Lookup ignores case: the lower-case key finds the entry, and the entry's name keeps
            // the upper-case spelling.
            Assert.Equal("BG_SUMMARY", fields["bg_summary"].Name);
            Assert.Throws<NotSupportedException>(() => fields.Remove("BG_SUMMARY"));
        }

        [Fact]
        public void MetadataComesFromTheLegacyFieldAndCannotBeSet() {
            var fields = new Project().NewDefectFactory().FieldsMetaData;
            IFieldTypeFactory types = FieldTypeFactory.Instance;
            // Each legacy type code maps to one shared instance: 1 to int, 3 to string, 4 to memo,
            // 5 to date, 6 to timestamp, and 8, the multi-value users field, to string.
            Assert.Same(types.GetFieldType<IIntField>(), fields["BG_BUG_ID"].Type);
            Assert.Same(types.GetFieldType<IStringField>(), fields["BG_SUMMARY"].Type);
            Assert.Same(types.GetFieldType<IMemoField>(), fields["BG_DESCRIPTION"].Type);
            Assert.Same(types.GetFieldType<IDateField>(), fields["BG_DETECTED"].Type);
            Assert.Same(types.GetFieldType<ITimestampField>(), fields["BG_CLOSED"].Type);
            Assert.Same(types.GetFieldType<IStringField>(), fields["BG_USERS"].Type);

            IFieldMetadata summary = fields["BG_SUMMARY"];
            Assert.True(summary.IsRequired && summary.IsVerify && !summary.IsReadOnly && !summary.IsEmpty);
            Assert.Equal(255, summary.Size);
            Assert.True(fields["BG_BUG_ID"].IsReadOnly);
            Assert.True(fields["BG_USERS"].IsMultiValue && fields["BG_DESCRIPTION"].KeepsHistory && fields["BG_DETECTED"].CanBeGroupedBy);
            Assert.True(fields["BG_CLOSED"].IsToSum && fields["BG_CLOSED"].Appearance.IsToSum);
            Assert.Equal("", summary.IllegalCharacters);
            Assert.Same(DefaultFieldMetaData.Value, summary.Empty);

            Assert.Equal("Summary", summary.Appearance.Label);
            Assert.True(summary.Appearance.IsVisible);
            // BG_CLOSED is the only field set up without the active flag, and it is the one
            // expected to be hidden.
            Assert.False(fields["BG_CLOSED"].Appearance.IsVisible);
            // Masks are translated, not copied: the legacy Cc_ is expected as &C, and a field with
            // no mask gets an empty one.
            Assert.Equal("&C ", summary.Appearance.EditMask);
            Assert.Equal("\\CC<", fields["BG_DETECTED"].Appearance.EditMask);
            Assert.Equal("", fields["BG_BUG_ID"].Appearance.EditMask);

            Assert.Throws<NotSupportedException>(() => summary.IsReadOnly = true);
            Assert.Throws<NotSupportedException>(() => summary.IsRequired = false);
            Assert.Throws<NotSupportedException>(() => summary.IsVerify = false);
            Assert.Throws<NotSupportedException>(() => summary.List = null);
            Assert.Throws<NotSupportedException>(() => summary.Appearance.Label = "x");
            Assert.Throws<NotSupportedException>(() => summary.Appearance.IsVisible = false);

            ((ProjectFieldMetadata)summary).ForceReadOnly = true;
            Assert.True(summary.IsReadOnly);
        }

        [Fact]
        public void DefaultMetadataIsTheEmptyReadOnlyStringField() {
            IFieldMetadata empty = DefaultFieldMetaData.Value;
            Assert.True(empty.IsEmpty && empty.IsReadOnly);
            Assert.Same(empty, empty.Empty);
            Assert.Equal("", empty.Name);
            Assert.Same(FieldTypeFactory.Instance.GetFieldType<IStringField>(), empty.Type);
            Assert.Throws<NotSupportedException>(() => empty.IsRequired = true);
        }
    }
}
