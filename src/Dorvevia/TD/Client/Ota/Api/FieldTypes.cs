/*
 * Declares what a field type offers: its CLR types, creation of field values, conversion of values
 * to another type or to text, comparison, and whether a server data type suits it. The marker
 * interfaces name the kinds of field, and IFieldTypeFactory maps each such interface to one
 * instance and back.
 */
using System;
using System.Collections.Generic;

using Dorvevia.TD.Client.Ota.Api.FieldValue;

namespace Dorvevia.TD.Client.Ota.Api {
    /// <summary>
    /// Describes the type of a field's values.
    /// </summary>
    public interface IFieldType {
        Type NativeType { get; }
        Type DefaultType { get; }
        Type ServerType { get; }
        IList<Type> SupportedTypes { get; }
        IFieldValue CreateFieldValue(IBaseEntity entity, IFieldMetadata field);
        object ConvertToType(Type targetType, object sourceValue, IFieldMetadata field, IFormatProvider provider);
        /// <summary>
        /// Same conversion as the overload above, with the target type given as B.
        /// </summary>
        object ConvertToType<B>(object sourceValue, IFieldMetadata field, IFormatProvider provider);
        string ConvertToText(object sourceValue, IFieldMetadata field, IFormatProvider provider);
        bool AreValuesEqual(object value1, object value2, IFieldMetadata field);
        bool IsDataTypeSupported(int dataType, bool multiValue);
    }

    public interface IIntField: IFieldType { }
    public interface IStringField: IFieldType { }
    public interface IMemoField: IFieldType { }
    public interface IDateField: IFieldType { }
    public interface ITimestampField: IFieldType { }

    /// <summary>
    /// Registry of the field types: one instance for each field-type interface.
    /// </summary>
    public interface IFieldTypeFactory {
        T GetFieldType<T>() where T : IFieldType;
        /// <summary>
        /// C must implement T and have a parameterless constructor, so the registry can create the
        /// instance itself.
        /// </summary>
        void RegisterFieldType<T, C>() where T : IFieldType where C : T, IFieldType, new();
        /// <summary>
        /// The reverse of GetFieldType: from an instance back to the interface it was registered
        /// under.
        /// </summary>
        Type GetTypeOfFieldType(IFieldType fieldType);
    }
}
