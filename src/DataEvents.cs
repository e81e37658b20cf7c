using System;
using System.Collections;
using System.ComponentModel;

using Dorvevia.TD.Client.Ota.Api;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// An entity of a factory that is about to be deleted, or a factory that is about to add one.
    /// A listener may cancel while Cancelable is <see langword="true"/>.
    /// </summary>
    public class CancelEntityEventArgs: CancelEventArgs {
        public CancelEntityEventArgs(IBaseFactory factory, IBaseEntity entity, bool cancelable) {
            Factory = factory;
            Entity = entity;
            Cancelable = cancelable;
        }

        public IBaseFactory Factory { get; private set; }
        public IBaseEntity Entity { get; private set; }
        public bool Cancelable { get; private set; }
    }

    /// <summary>
    /// An entity of a factory that has been deleted (its id) or added.
    /// </summary>
    public class EntityEventArgs: EventArgs {
        public EntityEventArgs(IBaseFactory factory, object id, IBaseEntity entity) {
            Factory = factory;
            Id = id;
            Entity = entity;
        }

        public IBaseFactory Factory { get; private set; }
        public object Id { get; private set; }
        public IBaseEntity Entity { get; private set; }
    }

    /// <summary>
    /// Entities of a factory about to be deleted together, or deleted. Before the deletion a
    /// listener may cancel, or set Entities to another list of the entities to delete.
    /// </summary>
    public class CancelEntityBatchEventArgs: CancelEventArgs {
        public CancelEntityBatchEventArgs(IBaseFactory factory, IList entities) {
            Factory = factory;
            Entities = entities;
        }

        public IBaseFactory Factory { get; private set; }
        public IList Entities { get; set; }
    }

    /// <summary>
    /// The data events of a connection. Each Assert method raises its event and throws
    /// <see cref="OperationCanceledException"/> when a listener cancels, so the server is not asked.
    /// </summary>
    public class DataEvents: IDataEvents {
        public event EventHandler<CancelEntityEventArgs> Deleting;
        public event EventHandler<EntityEventArgs> Deleted;
        public event EventHandler<CancelEntityBatchEventArgs> BatchDeleting;
        public event EventHandler<CancelEntityBatchEventArgs> BatchDeleted;
        public event EventHandler<CancelEntityEventArgs> Adding;
        public event EventHandler<EntityEventArgs> Added;

        private static ArrayList ToList(IBaseEntityList entities) {
            ArrayList list = new ArrayList();
            foreach (object entity in entities) {
                list.Add(entity);
            }
            return list;
        }

        private static void AssertNotCanceled(CancelEventArgs args) {
            if (args.Cancel) {
                throw new OperationCanceledException(Strings.OperationCanceledError);
            }
        }

        internal void AssertItemDeletionAllowed(IBaseFactory factory, IBaseEntity entity, bool cancelable) {
            CancelEntityEventArgs args = new CancelEntityEventArgs(factory, entity, cancelable);
            if (Deleting != null) {
                Deleting(factory, args);
            }
            if (cancelable) {
                AssertNotCanceled(args);
            }
        }

        internal void OnDeleted(IConnection connection, IBaseFactory factory, object id) {
            if (Deleted != null) {
                Deleted(connection, new EntityEventArgs(factory, id, null));
            }
        }

        /// <param name="message">The event's arguments where a listener replaced the entities to
        /// delete, else <see langword="null"/>.</param>
        internal void AssertItemsDeletionAllowed(IBaseFactory factory, IBaseEntityList entities, out CancelEntityBatchEventArgs message) {
            ArrayList requested = ToList(entities);
            CancelEntityBatchEventArgs args = new CancelEntityBatchEventArgs(factory, requested);
            if (BatchDeleting != null) {
                BatchDeleting(factory, args);
            }
            AssertNotCanceled(args);
            message = Object.ReferenceEquals(args.Entities, requested) ? null : args;
        }

        /// <param name="message">The replacement of <paramref name="entities"/>, if any.</param>
        internal void OnBatchDeleted(IBaseFactory factory, IBaseEntityList entities, CancelEntityBatchEventArgs message) {
            if (BatchDeleted != null) {
                BatchDeleted(factory, message ?? new CancelEntityBatchEventArgs(factory, ToList(entities)));
            }
        }

        internal void AssertItemAdditionAllowed(object sender, IBaseFactory factory) {
            CancelEntityEventArgs args = new CancelEntityEventArgs(factory, null, true);
            if (Adding != null) {
                Adding(sender, args);
            }
            AssertNotCanceled(args);
        }

        internal void OnAdded(IConnection connection, IBaseFactory factory, IBaseEntity entity) {
            if (Added != null) {
                Added(connection, new EntityEventArgs(factory, entity.Id, entity));
            }
        }
    }
}
