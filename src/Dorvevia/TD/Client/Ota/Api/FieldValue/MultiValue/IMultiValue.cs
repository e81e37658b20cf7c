using System.Collections.Generic;

namespace Dorvevia.TD.Client.Ota.Api.FieldValue.MultiValue {
    /// <summary>
    /// A field value made of several strings, kept as one delimited text.
    /// </summary>
    public interface IMultiValue {
        string Text { get; set; }
        IList<string> Values { get; }
    }
}
