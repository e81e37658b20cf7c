using System;
using System.Collections.Generic;
using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Ota.Api;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// Provides a skeletal implementation of aggregation support feature.
    /// To simplify adding extensions support to an object, it's recommended
    /// for extensible objects to inherit from this class.
    /// For an example, see classes <see cref="BaseFactory{T}"/> and <see cref="Core.Connection"/>.
    /// </summary>
    /// <typeparam name="T">The object that supports aggregation.</typeparam>
    public class AggregationSupport<T>: DisposableObject, IAggregationSupport where T: class, IAggregationSupport {
        /// <summary>
        /// Enumerates methods that recursively try to resolve requests by
        /// searching registered extensions.
        /// Used by <see cref="AggregationSupport{T}.m_insideReenterableOp"/>.
        /// </summary>
        private enum ReenterableOp {
            /// <summary>
            /// Each value indexes m_insideReenterableOp, so As and Is keep separate recursion
            /// guards.
            /// </summary>
            As = 0,
            Is,
            /// <summary>
            /// Sentinel that sizes the guard array; new operations must be added before it, with a
            /// matching list in the initializer.
            /// </summary>
            _EnumSize_
        }


        /// <summary>
        /// Holds a reference to the aggregation owner.
        /// </summary>
        private T m_owner;

        /// <summary>
        /// Holds references to extensions.
        /// </summary>
        protected IEnumerable<IAggregatedExtension<T>> m_extensions;

        /// <summary>
        /// Stores extension types whose As and Is methods are currently
        /// being called recursively. This is to protect user from infinite loops.
        /// </summary>
        private IList<Type>[] m_insideReenterableOp = new IList<Type>[(int)ReenterableOp._EnumSize_] {
            new List<Type>(), new List<Type>()
        };
        


        /// <summary>
        /// Initializes aggregation owner and registers extensions.
        /// </summary>
        /// <param name="extensions">A collection of extensions to register.</param>
        private void FinishConstruction(IEnumerable<IAggregatedExtension<T>> extensions) {
            if (extensions != null) {
                // The input is copied into a list, so a lazy enumerable is walked only once and
                // later lookups never enumerate it again.
                IList<IAggregatedExtension<T>> extensionsCollection = new List<IAggregatedExtension<T>>();
                
                foreach (var extension in extensions) {
                    // Initialization runs in registration order. If one extension throws,
                    // construction stops and none of the extensions are kept.
                    extension.Initialize(m_owner);
                    extensionsCollection.Add(extension);
                }

                // m_extensions stays null when no extensions are given; As, Is and Dispose all
                // check for null.
                m_extensions = extensionsCollection;
            }
        }

        /// <summary>
        /// Determines whether <typeparamref name="E"/> extension is currently
        /// being resolved by given operation recursively.
        /// </summary>
        /// <typeparam name="E">The type of the extension to test.</typeparam>
        /// <param name="op">Describes requested operation.</param>
        /// <returns><see langword="true"/> if <typeparamref name="E"/> extension
        /// is currently being resolved by <paramref name="op"/> operation
        /// recursively.</returns>
        private bool IsInside<E>(ReenterableOp op) where E : IExtension {
            return m_insideReenterableOp[(int)op].Contains(typeof(E));
        }

        /// <summary>
        /// Enter resolving extension using <paramref name="op"/> operation.
        /// </summary>
        /// <typeparam name="E">The extension to enter.</typeparam>
        /// <param name="op">The recursive entering operation.</param>
        private void Enter<E>(ReenterableOp op) where E : IExtension {
            // The guard lists act as a stack. Enter pushes and Leave pops, so calls must always be
            // paired.
            m_insideReenterableOp[(int)op].Add(typeof(E));
        }

        /// <summary>
        /// Leave resolving extension using <paramref name="op"/> operation.
        /// </summary>
        /// <typeparam name="E">The extension to leave.</typeparam>
        /// <param name="op">The recursive leaving operation.</param>
        private void Leave<E>(ReenterableOp op) where E : IExtension {
            // Removes the last entry rather than searching for typeof(E). This is correct only
            // because Leave always follows its own Enter in a finally block.
            m_insideReenterableOp[(int)op].RemoveAt(m_insideReenterableOp[(int)op].Count - 1);
        }

        /// <summary>
        /// Initializes a new instance of a class that interits from this class
        /// and initializes this class's aggregation subsystem.
        /// See <see cref="InitializeAggregationSupport"/> for further information.
        /// </summary>
        protected AggregationSupport() { }

        /// <summary>
        /// Initializes aggregation subsystem of this object.
        /// </summary>
        /// <param name="extensions">A collection of extensions to register.</param>
        protected void InitializeAggregationSupport(IEnumerable<IAggregatedExtension<T>> extensions) {
            // The double cast compiles for any T but fails at run time unless the derived class
            // really implements T.
            m_owner = (T)(object)this;
            // Extensions receive this object as their owner, so derived classes should call this
            // only once they are ready to be queried.
            FinishConstruction(extensions);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><see langword="true"/> to release both
        /// managed and unmanaged resources; <see langword="false"/> to release
        /// only unmanaged resources.</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                // The owner reference is cleared first, so As and Is on a disposed object no
                // longer see the owner.
                m_owner = default(T);

                if (m_extensions != null) {
                    foreach (var extension in m_extensions) {
                        // Every extension is disposed along with its owner; the owner controls
                        // their lifetime.
                        Utilities.Dispose(extension);
                    }

                    m_extensions = null;
                }
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Initializes object, wiring extension support.
        /// </summary>
        /// <param name="owner">The object that supports aggregation.</param>
        /// <param name="extensions">A collection of extensions to register.</param>
        public AggregationSupport(T owner, IEnumerable<IAggregatedExtension<T>> extensions) {
            m_owner = owner;
            FinishConstruction(extensions);
        }


        /// <summary>
        /// Retrieves the specific extension as requested. This method first
        /// checks whether requested object is owner itself. If not searches
        /// registered extensions. If nothing found returns <see langword="null"/>.
        /// </summary>
        /// <typeparam name="E">The specific extension to retrieve.</typeparam>
        /// <returns>Requested extension or a <see langword="null"/> reference
        /// if the requested extension cannot be found.</returns>
        public E As<E>() where E : class, IExtension {
            E extension = null;

            // A nested request for the same E on this object returns null instead of recursing.
            // This stops loops such as an extension whose As<E> asks its owner again.
            if (!IsInside<E>(ReenterableOp.As)) {
                Enter<E>(ReenterableOp.As);
                try {
                    extension = m_owner as E;
                    if (extension == null && m_extensions != null) {
                        // Check extensions.
                        var enumerator = m_extensions.GetEnumerator();
                        // The loop stops at the first match, so registration order decides which
                        // extension wins when several could supply E.
                        while (enumerator.MoveNext() && extension == null) {
                            // Extension provides only one extension. Check if a match.
                            extension = enumerator.Current as E;
                            // Checks the extension itself first, then lets it answer through its
                            // own aggregation.
                            if (extension == null) {
                                // Extension is an aggregation owner itself.
                                // Ask it for extension.
                                extension = enumerator.Current.As<E>();
                            }
                        }
                    }
                } finally {
                    // Runs even if an extension throws, so the guard never stays set for E.
                    Leave<E>(ReenterableOp.As);
                }
            }

            return extension;
        }


        /// <summary>
        /// Checks whether the requested extension is available. This method first
        /// checks whether requested object is owner itself. If not searches
        /// registered extensions. If nothing found returns <see langword="false"/>.
        /// </summary>
        /// <typeparam name="E">The type of the requested extension.</typeparam>
        /// <returns><see langword="true"/> when requested extension is available or
        /// <see langword="false"/> when it is not.</returns>
        public bool Is<E>() where E : class, IExtension {
            bool isRegistered = false;

            // Same guard as As but kept separately, so an Is call made during As for the same type
            // is still resolved.
            if (!IsInside<E>(ReenterableOp.Is)) {
                Enter<E>(ReenterableOp.Is);
                try {
                    isRegistered = m_owner is E;
                    if (!isRegistered && m_extensions != null) {
                        // Check extensions.
                        var enumerator = m_extensions.GetEnumerator();
                        while (enumerator.MoveNext() && !isRegistered) {
                            // Short-circuits; nested Is is only asked when the extension is not
                            // itself an E.
                            isRegistered = enumerator.Current is E || enumerator.Current.Is<E>();
                        }
                    }
                } finally {
                    Leave<E>(ReenterableOp.Is);
                }
            }

            return isRegistered;
        }
    }
}
