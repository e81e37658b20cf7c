using System;

namespace Dorvevia.TD.Client.Ota.Api {
    /// <summary>
    /// Describes an entity type: the entities, factories and filters it makes.
    /// </summary>
    public interface IEntityTypeDescriptor {
        Type EntityType { get; }
        IFilter CreateFilter(IConnection connection);
        void ExecuteCodeSnippet(IGenericCodeSnippet codeSnippet);
    }

    public interface IEntityTypeDescriptor<T>: IEntityTypeDescriptor where T : class, IBaseEntity {
        T CreateEntity();
        IFactory<T> CreateFactory(IConnection connection);
        void InitializeEntity(T entity);
    }

    public interface IEntityTypeDescriptor<C, P>: IEntityTypeDescriptor<C> where C : class, IChildEntity<P> where P : class, IParentEntity<C> {
        new IFactory<C, P> CreateFactory(IConnection connection);
    }

    /// <summary>
    /// Code that runs with the types of an entity type descriptor.
    /// </summary>
    public interface IGenericCodeSnippet {
        void Execute<T>() where T : class, IBaseEntity;
        void Execute<C, P>() where C : class, IChildEntity<P> where P : class, IParentEntity<C>;
    }
}
