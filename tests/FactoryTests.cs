/*
 * Each test gets a fresh project, a defect factory over rows 1, 2 and 3, and that connection's
 * data events, because xUnit builds a new instance per test. The tests cover fetching and binding
 * entities, full and empty lists, and deletion of one entity or a list. They also cover Deleting
 * and BatchDeleting listeners that cancel or replace, and NewEntity with its Adding and Added
 * events. Another entity type's lists, configurations or entities are rejected with
 * ArgumentException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dorvevia.TD.Client.Ota.Api;
using Xunit;

namespace Dorvevia.TD.Client.Ota.Core.Tests {
    public class FactoryTests {
        readonly Project project = new Project();
        readonly Factory<IDefect> factory;
        readonly IDataEvents events;

        public FactoryTests() {
            factory = project.NewDefectFactory();
            events = project.Connection.DataEvents;
        }

        /// <summary>
        /// A new list is built on each call, so the ids reflect the rows left in the table at that
        /// moment.
        /// </summary>
        IEnumerable<object> RowIds() {
            return factory.NewList(factory.NewListConfiguration()).Select(e => e.Id);
        }

        [Fact]
        public void GetEntityBindsItAndRunsTheDelegate() {
            IDefect defect = factory.GetEntity(2);
            Assert.IsType<Defect>(defect);
            Assert.Equal(2, defect.Id);
            Assert.Same(factory, defect.Factory);
            Assert.False(defect.IsDeleted);

            IDefect initialized = null;
            var entity = factory.GetEntity(3, e => initialized = e);
            Assert.Same(entity, initialized);
            IBaseEntity untyped = null;
            // The untyped overload also runs the delegate with the entity it returns.
            Assert.Same(((IBaseFactory)factory).GetEntity(1, e => untyped = e), untyped);

            Assert.Throws<ArgumentNullException>(() => factory.GetEntity(null));
            Assert.Throws<ArgumentNullException>(() => ((IBaseFactory)factory).GetEntity(null));
        }

        [Fact]
        public void ListsHoldTheFilteredRowsOrNone() {
            Assert.Equal(new object[] { 1, 2, 3 }, RowIds());
            Assert.Equal(0, factory.NewEmptyList().Count);
            Assert.Equal(0, ((IBaseFactory)factory).NewEmptyList().Count);
            var steps = project.Connection.GetFactory<IStep, IRun>();
            // A configuration made by the step factory belongs to another entity type.
            Assert.Throws<ArgumentException>(() => factory.NewList(steps.NewListConfiguration()));
        }

        [Fact]
        public void DeleteEntityRemovesTheRowUnlessAListenerCancels() {
            var deleted = new List<object>();
            events.Deleted += (s, e) => deleted.Add(e.Id);
            IDefect defect = factory.GetEntity(2);
            // Deletion marks the entity as deleted, raises Deleted with its id and removes its
            // row.
            factory.DeleteEntity(defect);
            Assert.True(defect.IsDeleted);
            Assert.Equal(new object[] { 2 }, deleted);
            Assert.Equal(new object[] { 1, 3 }, RowIds());

            events.Deleting += (s, e) => e.Cancel = true;
            // A canceling Deleting listener makes the call throw and leaves every row in place.
            Assert.Throws<OperationCanceledException>(() => ((IBaseFactory)factory).DeleteEntity(factory.GetEntity(1)));
            Assert.Equal(new object[] { 1, 3 }, RowIds());
            // With false, the canceling listener no longer stops the deletion.
            factory.DeleteEntity(factory.GetEntity(1), false);
            Assert.Equal(new object[] { 3 }, RowIds());

            IBaseEntity step = project.Connection.GetFactory<IStep, IRun>().GetEntity(1);
            Assert.Throws<ArgumentException>(() => ((IBaseFactory)factory).DeleteEntity(step));
            Assert.Throws<ArgumentNullException>(() => ((IBaseFactory)factory).DeleteEntity(null));
        }

        [Fact]
        public void DeleteListRemovesTheRowsOrTheListenersReplacement() {
            IList batch = null;
            events.BatchDeleted += (s, e) => batch = e.Entities;
            // An empty or null list deletes nothing, returns 0 and raises no BatchDeleted.
            Assert.Equal(0, factory.DeleteList(factory.NewEmptyList()));
            Assert.Equal(0, ((IBaseFactory)factory).DeleteList(null));
            Assert.Null(batch);

            var all = factory.NewList(factory.NewListConfiguration());
            // The listener swaps the batch for just the entity with id 2.
            EventHandler<CancelEntityBatchEventArgs> replace = (s, e) => e.Entities = new ArrayList { all[1] };
            events.BatchDeleting += replace;
            // The counts asserted here match the listed entities left undeleted: three listed and
            // one removed gives 2, and later two listed and two removed gives 0.
            Assert.Equal(2, factory.DeleteList(all));
            Assert.Equal(new object[] { 1, 3 }, RowIds());
            // BatchDeleted receives the list that the listener put in place.
            Assert.Same(all[1], Assert.Single(batch));
            events.BatchDeleting -= replace;

            EventHandler<CancelEntityBatchEventArgs> cancel = (s, e) => e.Cancel = true;
            events.BatchDeleting += cancel;
            Assert.Throws<OperationCanceledException>(() => factory.DeleteList(factory.NewList(factory.NewListConfiguration())));
            Assert.Equal(new object[] { 1, 3 }, RowIds());
            events.BatchDeleting -= cancel;

            var steps = project.Connection.GetFactory<IStep, IRun>();
            // A list holding another entity type is rejected before any row is removed.
            Assert.Throws<ArgumentException>(() => ((IBaseFactory)factory).DeleteList(steps.NewList(steps.NewListConfiguration())));
            Assert.Equal(0, ((IBaseFactory)factory).DeleteList(factory.NewList(factory.NewListConfiguration())));
            Assert.Empty(RowIds());
        }

        class DefectFactory: Factory<IDefect> {
            public DefectFactory(IConnection connection) : base(connection) { }
            /// <summary>
            /// Add exposes the protected NewEntity and hands it the creator.
            /// </summary>
            public IDefect Add(Func<IDefect> creator) { return NewEntity(() => creator()); }
        }

        [Fact]
        public void NewEntityRunsTheCreatorUnlessVetoedThenRaisesAdded() {
            var defects = new DefectFactory(project.Connection);
            var log = new List<string>();
            events.Added += (s, e) => log.Add("added " + e.Entity.Id);
            // The creator adds row 9 to the table, then fetches it and logs before it returns.
            Func<IDefect> creator = () => { log.Add("created"); project.Bugs.AddRow(9); return defects.GetEntity(9); };
            defects.Add(creator);
            // The creator runs first, and Added follows with the new entity's id.
            Assert.Equal(new[] { "created", "added 9" }, log);

            events.Adding += (s, e) => e.Cancel = true;
            Assert.Throws<OperationCanceledException>(() => defects.Add(creator));
            // The canceled Adding throws before the creator runs, so the log stays at two entries.
            Assert.Equal(2, log.Count);
        }
    }
}
