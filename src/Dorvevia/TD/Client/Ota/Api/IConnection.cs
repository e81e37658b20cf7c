using System;

using Dorvevia.TD.Client.Ota.Core;

namespace Dorvevia.TD.Client.Ota.Api {
    /// <summary>
    /// A connection to a project.
    /// </summary>
    public interface IConnection: IAggregationSupport {
        IDataEvents DataEvents { get; }
        IFactory<C, P> GetFactory<C, P>() where C : class, IChildEntity<P> where P : class, IParentEntity<C>;
    }

    /// <summary>
    /// Events of the entities of a connection: before a change, where a listener may cancel, and
    /// after it.
    /// </summary>
    public interface IDataEvents {
        event EventHandler<CancelEntityEventArgs> Deleting;
        event EventHandler<EntityEventArgs> Deleted;
        event EventHandler<CancelEntityBatchEventArgs> BatchDeleting;
        event EventHandler<CancelEntityBatchEventArgs> BatchDeleted;
        event EventHandler<CancelEntityEventArgs> Adding;
        event EventHandler<EntityEventArgs> Added;
    }
}
