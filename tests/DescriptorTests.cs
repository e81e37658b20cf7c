/*
 * Checks that entity and child entity descriptors make a new entity of the concrete class on each
 * call, give a default or overridden factory, and give a filter taken from a fresh list
 * configuration. It also checks that they run the code snippet overload matching their number of
 * type arguments. A null connection or snippet throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Ota.Api;
using Xunit;

namespace Dorvevia.TD.Client.Ota.Core.Tests {
    public class DescriptorTests {
        /// <summary>
        /// Records the type arguments of each Execute call, so a test can tell which overload ran
        /// and how often.
        /// </summary>
        class Snippet: IGenericCodeSnippet {
            public readonly List<Type[]> Runs = new List<Type[]>();
            public void Execute<T>() where T : class, IBaseEntity { Runs.Add(new[] { typeof(T) }); }
            public void Execute<C, P>() where C : class, IChildEntity<P> where P : class, IParentEntity<C> { Runs.Add(new[] { typeof(C), typeof(P) }); }
        }

        class OwnFactory: Factory<IStep, IRun> {
            public OwnFactory(IConnection connection) : base(connection) { }
        }

        /// <summary>
        /// Only the two-type CreateFactory is overridden, yet the test shows the one-type interface
        /// returning this factory too.
        /// </summary>
        class OwnFactoryDescriptor: EntityTypeDescriptorImpl<IStep, IRun, Step> {
            public OwnFactoryDescriptor() : base(new Noun("Step", "Steps"), "ST_NAME", null, new Type[0]) { }
            public override IFactory<IStep, IRun> CreateFactory(IConnection connection) { return new OwnFactory(connection); }
        }

        [Fact]
        public void EntityDescriptorCreatesEntitiesFactoriesAndFilters() {
            var project = new Project();
            IEntityTypeDescriptor<IDefect> descriptor = Project.Defects;
            Assert.IsType<Defect>(descriptor.CreateEntity());
            // CreateEntity makes a new instance on every call.
            Assert.NotSame(descriptor.CreateEntity(), descriptor.CreateEntity());
            var factory = descriptor.CreateFactory(project.Connection);
            Assert.IsType<Factory<IDefect>>(factory);
            // The defect table holds three rows, and a fresh list configuration's filter lists all
            // of them.
            Assert.Equal(3, factory.NewList(factory.NewListConfiguration()).Count);
            // The filter comes from CreateFactory(connection).NewListConfiguration(), so it needs
            // a live connection.
            Assert.IsAssignableFrom<IFilter>(descriptor.CreateFilter(project.Connection));

            var snippet = new Snippet();
            descriptor.ExecuteCodeSnippet(snippet);
            // Execute<T> runs once, with T being the entity interface and not the Defect class.
            Assert.Equal(new[] { typeof(IDefect) }, Assert.Single(snippet.Runs));
            Assert.Throws<ArgumentNullException>(() => descriptor.CreateFilter(null));
            Assert.Throws<ArgumentNullException>(() => descriptor.ExecuteCodeSnippet(null));
        }

        [Fact]
        public void ChildEntityDescriptorCreatesChildFactories() {
            var project = new Project();
            IEntityTypeDescriptor<IStep, IRun> descriptor = Project.Steps;
            Assert.IsType<Step>(descriptor.CreateEntity());
            Assert.IsType<Factory<IStep, IRun>>(descriptor.CreateFactory(project.Connection));
            // Seen through the one-type interface, the child descriptor still gives the child
            // factory.
            Assert.IsType<Factory<IStep, IRun>>(((IEntityTypeDescriptor<IStep>)descriptor).CreateFactory(project.Connection));
            IEntityTypeDescriptor<IStep> own = new OwnFactoryDescriptor();
            Assert.IsType<OwnFactory>(own.CreateFactory(project.Connection));
            var factory = project.Connection.GetFactory<IStep, IRun>();
            Assert.Equal(1, Assert.Single(factory.NewList(factory.NewListConfiguration())).Id);
            Assert.IsAssignableFrom<IFilter>(descriptor.CreateFilter(project.Connection));

            var snippet = new Snippet();
            descriptor.ExecuteCodeSnippet(snippet);
            // The child descriptor runs the two-type overload, child type first and parent second.
            Assert.Equal(new[] { typeof(IStep), typeof(IRun) }, Assert.Single(snippet.Runs));
            Assert.Throws<ArgumentNullException>(() => descriptor.CreateFilter(null));
            Assert.Throws<ArgumentNullException>(() => descriptor.ExecuteCodeSnippet(null));
        }
    }
}
