using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Dorvevia.TD.Client.Library {
    /// <summary>
    /// A dictionary that can hand out a read-only view of itself.
    /// </summary>
    public class BaseDictionary<K, V>: Dictionary<K, V> {
        public BaseDictionary(IEqualityComparer<K> comparer) : base(comparer) {
        }

        /// <summary>
        /// A read-only view that follows later changes of this dictionary.
        /// </summary>
        public IDictionary<K, V> AsReadOnly() {
            return new ReadOnlyDictionary<K, V>(this);
        }
    }
}
