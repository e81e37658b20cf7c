using Dorvevia.TD.Client.Ota.Api;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// The factory of an entity type, over the legacy factory its legacy descriptor gives.
    /// </summary>
    public class Factory<T>: BaseFactory<T>, IFactory<T> where T : class, IBaseEntity {
        public Factory(IConnection connection) : this(connection, null) {
        }

        public Factory(IConnection connection, QC9.IBaseFactory adaptee) : base(connection, adaptee, null) {
        }
    }

    /// <summary>
    /// The factory of a child entity type.
    /// </summary>
    public class Factory<C, P>: Factory<C>, IFactory<C, P> where C : class, IChildEntity<P> where P : class, IParentEntity<C> {
        public Factory(IConnection connection) : base(connection) {
        }
    }
}
