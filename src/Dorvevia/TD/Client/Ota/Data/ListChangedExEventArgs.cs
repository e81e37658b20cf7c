/*
 * Extends the standard list-change arguments with an ItemReplaced flag. Each constructor forwards
 * its other arguments to the matching ListChangedEventArgs constructor and then stores the flag,
 * which is readonly once set.
 */
using System.ComponentModel;

namespace Dorvevia.TD.Client.Ota.Data {
    /// <summary>
    /// <see cref="ListChangedEventArgs"/> extension that stores information whether item has been replaced.
    /// </summary>
    public class ListChangedExEventArgs : ListChangedEventArgs {

        /// <summary>
        /// Gets whether item has been replaced.
        /// </summary>
        public readonly bool ItemReplaced;

        /// <summary>
        /// Index-only form, for changes that concern a single position.
        /// </summary>
        public ListChangedExEventArgs(ListChangedType listChangedType, int newIndex, bool itemReplaced) : base(listChangedType, newIndex) {
            ItemReplaced = itemReplaced;
        }

        /// <summary>
        /// Property-descriptor form, for changes to a property rather than to an item.
        /// </summary>
        public ListChangedExEventArgs(ListChangedType listChangedType, PropertyDescriptor propDesc, bool itemReplaced)
            : base(listChangedType, propDesc) {
                ItemReplaced = itemReplaced;
        }

        /// <summary>
        /// Carries both the new and the old index, as a move needs.
        /// </summary>
        public ListChangedExEventArgs(ListChangedType listChangedType, int newIndex, int oldIndex, bool itemReplaced) : base(listChangedType, newIndex, oldIndex) {
            ItemReplaced = itemReplaced;
        }

        public ListChangedExEventArgs(ListChangedType listChangedType, int newIndex, PropertyDescriptor propDesc, bool itemReplaced)
            : base(listChangedType, newIndex, propDesc) {
                ItemReplaced = itemReplaced;
        }

    }
}
