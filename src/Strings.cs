/*
 * Exception messages kept as constants. Texts with {0} or {1} are composite format strings, so
 * formatting one needs an argument for each placeholder; texts without placeholders need none.
 */
namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// Messages of the exceptions the library throws.
    /// </summary>
    internal static class Strings {
        internal const string AggregatedExtensionInitializationError = "The aggregated extension could not be initialized.";
        internal const string FIELD_TYPE_NOT_REGISTERED_EXCEPTION = "The field type {0} is not registered.";
        internal const string FIELD_TYPE_REGISTRATION_EXCEPTION = "The field type {0} is already registered.";
        internal const string FieldMetadataReadOnlyError = "The property {0} of this field metadata is read-only.";
        /// <summary>
        /// {0} takes the argument's name and {1} the member that received it, in that order.
        /// </summary>
        internal const string NullArgumentError = "The argument {0} of {1} must not be null.";
        /// <summary>
        /// {0} is the entity's type and {1} the type the factory makes.
        /// </summary>
        internal const string EntityTypeMismatchError = "The entity is of type {0}, while the factory makes {1}.";
        internal const string EntityListMismatchError = "The list holds entities of type {0}, while the factory makes {1}.";
        internal const string OperationCanceledError = "A listener canceled the operation.";
        internal const string IncompatibleFactoryError = "The configuration belongs to a factory of another entity type.";
    }
}
