/*
 * These tests check how aggregation support resolves As and Is. An owner answers first from
 * itself, then from its registered extensions in registration order, then from what those
 * extensions aggregate. A request nobody can answer ends in null or false even when an extension
 * turns back to its owner. Dispose reaches the extensions, and an extension that fails to
 * initialize makes registration throw and keep nothing. The second class checks that a part tries
 * itself, then the part below, then the part above, even around a cycle.
 */
using System;
using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.Core;
using Dorvevia.TD.Client.Ota.Core.Extensions;
using Xunit;

namespace Dorvevia.TD.Client.Ota.Core.Tests {
    /// <summary>
    /// IOwner is an extension as well as aggregation support, so owner.As&lt;IOwner&gt; can return
    /// the owner itself.
    /// </summary>
    public interface IOwner: IAggregationSupport, IExtension { }
    public interface IFirst: IExtension { }
    public interface IInner: IExtension { }
    public interface IMissing: IExtension { }

    public class Owner: AggregationSupport<IOwner>, IOwner {
        public void Register(params IAggregatedExtension<IOwner>[] extensions) { InitializeAggregationSupport(extensions); }
    }

    /// <summary>
    /// IDisposable lets the test see that disposing the owner reaches its extensions.
    /// </summary>
    public class First: AggregatedExtension<IOwner>, IFirst, IDisposable {
        public bool Disposed;
        public void Dispose() { Disposed = true; }
    }

    /// <summary>
    /// Initialize throws whatever Error holds, so each test picks the exception type.
    /// </summary>
    public class Failing: AggregatedExtension<IOwner> {
        public Exception Error;
        protected override void Initialize() { throw Error; }
    }

    /// <summary>An extension that aggregates an object of its own.</summary>
    public class Container: IAggregatedExtension<IOwner> {
        /// <summary>
        /// As and Is answer from Inner and never from the container itself.
        /// </summary>
        public readonly IInner Inner = new InnerPart();
        public class InnerPart: IInner { }
        public void Initialize(IOwner owner) { }
        public E As<E>() where E : class, IExtension { return Inner as E; }
        public bool Is<E>() where E : class, IExtension { return Inner is E; }
    }

    public class AggregationTests {
        [Fact]
        public void OwnerFindsItselfThenExtensionsInOrderThenTheirAggregates() {
            var first = new First();
            var container = new Container();
            var owner = new Owner();
            // Two First instances are registered, and As<IFirst> returning the earlier one shows
            // that registration order decides.
            owner.Register(first, new First(), container);

            Assert.Same(owner, owner.As<IOwner>());
            Assert.Same(first, owner.As<IFirst>());
            // Only the third extension can supply IInner, and only through the object it
            // aggregates.
            Assert.Same(container.Inner, owner.As<IInner>());
            Assert.True(owner.Is<IInner>());
            // First asks its owner back for IMissing: the guard ends the loop.
            Assert.Null(owner.As<IMissing>());
            Assert.False(owner.Is<IMissing>());
            // First lacks IInner, so its answer can only come back through its owner and then the
            // container.
            Assert.Same(container.Inner, first.As<IInner>());

            owner.Dispose();
            Assert.True(first.Disposed);
        }

        [Fact]
        public void FailedInitializationIsNotSupportedAndKeepsNoExtension() {
            var owner = new Owner();
            var cause = new InvalidOperationException("boom");
            // A cause that is not a NotSupportedException is wrapped as the inner exception, and
            // the First registered just before it is not kept.
            var e = Assert.Throws<NotSupportedException>(() => owner.Register(new First(), new Failing { Error = cause }));
            Assert.Same(cause, e.InnerException);
            Assert.False(owner.Is<IFirst>());

            var notSupported = new NotSupportedException("as is");
            // A NotSupportedException thrown by Initialize comes back as the same instance,
            // unwrapped.
            Assert.Same(notSupported, Assert.Throws<NotSupportedException>(() => owner.Register(new Failing { Error = notSupported })));

            Assert.Throws<ArgumentNullException>(() => new AggregationSupport<IOwner>(null, new[] { new First() }));
        }
    }

    public interface ITop: IExtension { }
    public interface IShared: IExtension { }

    /// <summary>A caller's part: down is what it contains, up is what contains it.</summary>
    public class Part: BaseAggregationSupport {
        /// <summary>
        /// Either link may be null; the delegates then give null or false.
        /// </summary>
        public IAggregationSupport Down, Up;
        protected override E DelegateAsDown<E>() { return Down == null ? null : Down.As<E>(); }
        protected override E DelegateAsUp<E>() { return Up == null ? null : Up.As<E>(); }
        protected override bool DelegateIsDown<E>() { return Down != null && Down.Is<E>(); }
        protected override bool DelegateIsUp<E>() { return Up != null && Up.Is<E>(); }
    }
    public class SharedPart: Part, IShared { }
    public class TopPart: SharedPart, ITop { }

    public class BaseAggregationSupportTests {
        [Fact]
        public void AsAndIsTrySelfThenDownThenUpWithoutLooping() {
            // Down runs top, middle, leaf and Up runs leaf, middle, top, so the links form cycles.
            var top = new TopPart();
            var leaf = new SharedPart();
            var middle = new Part { Down = leaf, Up = top };
            top.Down = middle;
            leaf.Up = middle;

            Assert.Same(leaf, leaf.As<IShared>());
            // Middle lacks IShared, so it finds leaf below it.
            Assert.Same(leaf, middle.As<IShared>());
            // Leaf has nothing below, so it goes up through middle to top.
            Assert.Same(top, leaf.As<ITop>());
            Assert.True(leaf.Is<ITop>());
            // The search from top covers middle and leaf and meets top again, yet it still ends
            // with null.
            Assert.Null(top.As<IMissing>());
            Assert.False(leaf.Is<IMissing>());
        }
    }
}
