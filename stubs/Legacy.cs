// Stand-in for the server's legacy COM client: the interfaces the library calls, no more.
using System.Collections;

namespace Dorvevia.TD.Client.Ota.QC9 {
    /// <summary>
    /// The legacy connection to a project.
    /// </summary>
    public interface ITDConnection {
        void set_ClientType(string identification, string key);
    }

    /// <summary>
    /// The legacy follow-up manager; the library only wraps and releases it.
    /// </summary>
    public interface IFollowUpManager {
    }

    /// <summary>
    /// A legacy list: fields of a table, or the rows a filter yields.
    /// </summary>
    public interface IList: IEnumerable {
    }

    /// <summary>
    /// A field (column) of a table; Property is its IFieldProperty, or null.
    /// </summary>
    public interface ITDField {
        string Name { get; }
        int Type { get; }
        object Property { get; }
    }

    /// <summary>
    /// What the project says of a field.
    /// </summary>
    public interface IFieldProperty {
        bool IsSystem { get; }
        bool IsActive { get; }
        bool IsReadOnly { get; }
        bool IsRequired { get; }
        bool IsVerify { get; }
        bool IsMultiValue { get; }
        bool IsToSum { get; }
        bool KeepsHistory { get; }
        bool CanBeGroupedBy { get; }
        int Size { get; }
        string Label { get; }
        string EditMask { get; }
    }

    /// <summary>
    /// A filter over a table's rows.
    /// </summary>
    public interface ITDFilter {
        IList NewList();
    }

    /// <summary>
    /// A row of a table: its id and its field values.
    /// </summary>
    public interface IRow {
        object ID { get; }
        object this[string fieldName] { get; set; }
    }

    /// <summary>
    /// The legacy factory of one table. Fields is an IList of ITDField, Filter a new ITDFilter.
    /// </summary>
    public interface IBaseFactory {
        object Fields { get; }
        object Filter { get; }
        IRow this[object id] { get; }
        void RemoveItem(object itemKey);
    }
}
