using System;

namespace Dorvevia.TD.Client.Ota.Api {
    /// <summary>
    /// Describes a field of an entity type: its name, type, flags and appearance.
    /// </summary>
    public interface IFieldMetadata {
        string Name { get; }
        IFieldType Type { get; }
        Int32 Size { get; }
        Boolean IsReadOnly { get; set; }
        Boolean IsRequired { get; set; }
        IValueNode List { get; set; }
        IFieldMetadata Empty { get; }
        Boolean IsEmpty { get; }
        Boolean IsMultiValue { get; }
        Boolean IsToSum { get; }
        Boolean KeepsHistory { get; }
        Boolean CanBeGroupedBy { get; }
        IFieldAppearance Appearance { get; }
        Boolean IsVerify { get; set; }
        String IllegalCharacters { get; }
    }

    /// <summary>
    /// Describes how a field is shown.
    /// </summary>
    public interface IFieldAppearance {
        String Label { get; set; }
        String EditMask { get; }
        Boolean IsVisible { get; set; }
        Boolean IsToSum { get; }
        Int32 PageNumber { get; set; }
        Int32 Order { get; set; }
    }

    /// <summary>
    /// A node of the list of values a field takes.
    /// </summary>
    public interface IValueNode {
    }
}
