/*
 * Checks that an entity's field metadata is its own copy. A lookup by field name ignores case and
 * returns the same object. MetaDataChanged fires with the field's name only for real changes.
 * Reset brings back the project's values, and appearance changes notify too. The factory's
 * metadata and other entities' metadata stay untouched.
 */
using System.Collections.Generic;
using Dorvevia.TD.Client.Ota.Api;
using Xunit;

namespace Dorvevia.TD.Client.Ota.Core.Tests {
    public class EntityMetadataTests {
        /// <summary>
        /// An empty value node is enough to set a field's List by reference.
        /// </summary>
        class Node: IValueNode { }

        [Fact]
        public void EntityFieldChangesNotifyOnceAndStayWithTheEntity() {
            var factory = new Project().NewDefectFactory();
            var entity = (Defect)factory.GetEntity(1);
            var other = (Defect)factory.GetEntity(2);
            var changes = new List<string>();
            entity.Events.MetaDataChanged += (sender, field) => changes.Add(field.Name);
            IFieldMetadata summary = entity.Metadata.Fields["bg_summary"];
            Assert.Same(summary, entity.Metadata.Fields["BG_SUMMARY"]);

            summary.IsReadOnly = true;
            summary.IsReadOnly = true;
            summary.IsRequired = false;
            summary.IsVerify = false;
            var node = new Node();
            summary.List = node;
            summary.List = node;
            // The count is 4 because each repeated value that is already set raises nothing.
            Assert.Equal(4, changes.Count);
            Assert.Same(node, summary.List);
            Assert.True(summary.IsReadOnly);
            // The change stays with this entity and reaches neither the factory nor another
            // entity.
            Assert.False(factory.FieldsMetaData["BG_SUMMARY"].IsReadOnly);
            Assert.False(other.Metadata.Fields["BG_SUMMARY"].IsReadOnly);

            ((FieldMetaData)summary).Reset();
            ((FieldMetaData)summary).Reset();
            // The two Reset calls add two notifications in all. IsRequired and IsVerify come back
            // true, the project's values, which is why setting them false earlier counted as
            // changes.
            Assert.Equal(6, changes.Count);
            Assert.False(summary.IsReadOnly);
            Assert.True(summary.IsRequired && summary.IsVerify);

            summary.Appearance.Label = "Title";
            summary.Appearance.Label = "Title";
            summary.Appearance.IsVisible = false;
            summary.Appearance.PageNumber = 2;
            Assert.Equal(new[] { "BG_SUMMARY" }, new HashSet<string>(changes));
            // Setting the label a second time is skipped, so Label, IsVisible and PageNumber add
            // three: 6 + 3 = 9.
            Assert.Equal(9, changes.Count);
            Assert.Equal("Title", summary.Appearance.Label);
            // The factory keeps the project's label.
            Assert.Equal("Summary", factory.FieldsMetaData["BG_SUMMARY"].Appearance.Label);
        }
    }
}
