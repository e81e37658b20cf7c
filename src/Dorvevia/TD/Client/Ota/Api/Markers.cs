namespace Dorvevia.TD.Client.Ota.Api {
    // Kinds of value lists; each is only a marker.
    public interface IHostGroupList { }
    public interface ISubjectList { }
    public interface IGeneralList { }
    public interface ITestFolderList { }
    public interface IUserList { }
    public interface IHostList { }
    public interface IReleaseList { }
    public interface IRequirementList { }
    public interface ITestSetFolderList { }
    public interface IReqTypeList { }
    public interface ICycleList { }
    public interface IBaselineList { }

    /// <summary>
    /// The root node of a field's list of values.
    /// </summary>
    public interface IRootValueNode { }

    /// <summary>
    /// Data of a legacy module that an extension brings.
    /// </summary>
    public interface IExtensionLegacyModuleData { }
}
