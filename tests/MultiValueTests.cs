/*
 * Tests multi-value text, where items are split on semicolons and kept sorted. The value is tested
 * both on its own and bound to a defect's field.
 */
using Xunit;

namespace Dorvevia.TD.Client.Ota.Core.Tests {
    public class MultiValueTests {
        [Fact]
        public void TextAndValuesFollowEachOther() {
            var value = new BaseMultiValue("b;a");
            Assert.Equal(new[] { "a", "b" }, value.Values);
            value.Text = "c;a";
            Assert.Equal(new[] { "a", "c" }, value.Values);
            value.Values.Add("b");
            Assert.Equal("a;b;c", value.Text);
            value.Values.Remove("a");
            Assert.Equal("b;c", value.Text);
            value.Text = null;
            Assert.Equal("", value.Text);
            Assert.Empty(value.Values);
            Assert.Empty(new BaseMultiValue(null).Values);
        }

        [Fact]
        public void EachChangeReachesTheEntitysFieldSorted() {
            var project = new Project();
            var defect = (Defect)project.NewDefectFactory().GetEntity(2);
            // Bound to defect 2 by its lower-case field name, so every change writes the sorted
            // text to the upper-case BG_USERS column of row 2 only.
            var value = new MultiValue(defect, "bg_users", "");
            value.Text = "b;a";
            Assert.Equal("a;b", project.Bugs[2]["BG_USERS"]);
            value.Values.Add("0");
            Assert.Equal("0;a;b", project.Bugs[2]["BG_USERS"]);
            // After adding 0, the sorted list is 0, a, b, so index 2 removes b.
            value.Values.RemoveAt(2);
            Assert.Equal("0;a", project.Bugs[2]["BG_USERS"]);
            Assert.Null(project.Bugs[1]["BG_USERS"]);
        }
    }
}
