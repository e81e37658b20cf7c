using System;
using System.Collections.Generic;

namespace Dorvevia.TD.Client.Ota.Api {
    /// <summary>
    /// A factory of the entities of one type: their field metadata, lists and deletion.
    /// </summary>
    public interface IBaseFactory: IAggregationSupport {
        IDictionary<string, IFieldMetadata> FieldsMetaData { get; }
        IConnection Connection { get; }
        IListConfiguration NewListConfiguration();
        Type EntityType { get; }
        IBaseEntityList NewEmptyList();
        IBaseEntity GetEntity(object id);
        IBaseEntity GetEntity(object id, InitializeEntityDelegate initializeEntity);
        void DeleteEntity(IBaseEntity entity);
        void DeleteEntity(IBaseEntity entity, bool cancelable);
        int DeleteList(IBaseEntityList entities);
    }

    /// <summary>
    /// A factory of entities of type <typeparamref name="T"/>.
    /// </summary>
    public interface IBaseFactory<T>: IBaseFactory where T : class, IBaseEntity {
        void DeleteEntity(T entity);
        void DeleteEntity(T entity, bool cancelable);
        int DeleteList(IEntityList<T> entities);
        new IEntityList<T> NewEmptyList();
        IEntityList<T> NewList(IListConfiguration configuration);
        new T GetEntity(object id);
        T GetEntity(object id, InitializeEntityDelegate<T> initializeEntity);
    }

    public interface IFactory<T>: IBaseFactory<T> where T : class, IBaseEntity {
    }

    /// <summary>
    /// A factory of child entities of type <typeparamref name="C"/> with parents of type <typeparamref name="P"/>.
    /// </summary>
    public interface IFactory<C, P>: IFactory<C> where C : class, IChildEntity<P> where P : class, IParentEntity<C> {
    }

    /// <summary>
    /// What a list of entities holds: the factory's entities that its filter yields.
    /// </summary>
    public interface IListConfiguration {
        IBaseFactory Factory { get; }
        IFilter Filter { get; }
    }

    /// <summary>
    /// A filter over a factory's entities.
    /// </summary>
    public interface IFilter {
    }
}
