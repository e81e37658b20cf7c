namespace Dorvevia.TD.Client.Ota.Api.FieldValue {
    /// <summary>
    /// The value of one field of an entity, as a field type creates it.
    /// </summary>
    public interface IFieldValue {
    }
}
