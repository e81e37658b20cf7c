using System.Collections;
using System.Collections.Generic;

namespace Dorvevia.TD.Client.Ota.Api {
    /// <summary>
    /// An entity of the project: a row of a factory's table.
    /// </summary>
    public interface IBaseEntity {
        object Id { get; }
        bool IsDeleted { get; set; }
        IBaseFactory Factory { get; }
        IEntityEvents Events { get; }
    }

    /// <summary>
    /// Handles a change of a field's metadata for one entity.
    /// </summary>
    public delegate void MetaDataChangedEventHandler(object sender, IFieldMetadata field);

    /// <summary>
    /// Events of one entity.
    /// </summary>
    public interface IEntityEvents {
        event MetaDataChangedEventHandler MetaDataChanged;
    }

    /// <summary>
    /// The metadata of one entity: its own copy of each field's metadata.
    /// </summary>
    public interface IEntityMetadata {
        IDictionary<string, IFieldMetadata> Fields { get; }
    }

    /// <summary>
    /// An entity that has a parent of type <typeparamref name="P"/>.
    /// </summary>
    public interface IChildEntity<P>: IBaseEntity {
    }

    /// <summary>
    /// An entity that has children of type <typeparamref name="C"/>.
    /// </summary>
    public interface IParentEntity<C>: IBaseEntity {
    }

    /// <summary>
    /// Initializes an entity a factory has just created.
    /// </summary>
    public delegate void InitializeEntityDelegate(IBaseEntity entity);

    /// <summary>
    /// Initializes an entity a factory has just created.
    /// </summary>
    public delegate void InitializeEntityDelegate<T>(T entity);

    /// <summary>
    /// A read-only list of entities.
    /// </summary>
    public interface IBaseEntityList: IEnumerable {
        int Count { get; }
        object this[int index] { get; }
    }

    /// <summary>
    /// A read-only list of entities of type <typeparamref name="T"/>.
    /// </summary>
    public interface IEntityList<T>: IBaseEntityList, IEnumerable<T> {
        new T this[int index] { get; }
    }
}
