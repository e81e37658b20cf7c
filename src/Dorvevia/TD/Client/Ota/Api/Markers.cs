namespace Dorvevia.TD.Client.Ota.Api {
    // Kinds of value lists; each is only a marker.
    public interface IHostGroupList { }
    public interface ISubjectList { }

    /// <summary>
    /// The root node of a field's list of values.
    /// </summary>
    public interface IRootValueNode { }

    /// <summary>
    /// Data of a legacy module that an extension brings.
    /// </summary>
    public interface IExtensionLegacyModuleData { }
}
