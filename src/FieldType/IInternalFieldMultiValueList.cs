/*
 * Internal interface exposing a typed list of values of T.
 */
using System.Collections.Generic;

namespace Dorvevia.TD.Client.Ota.Core.FieldType {
    internal interface IInternalFieldMultiValueList<T> {
        IList<T> Values { get; }
    }
}
