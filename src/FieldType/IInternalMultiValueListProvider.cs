/*
 * Public interface exposing an untyped IList through one read-only property.
 */
using System.Collections;

namespace Dorvevia.TD.Client.Ota.Core.FieldType {
    public interface IInternalMultiValueListProvider {
        IList InternalList { get; }
    }
}
