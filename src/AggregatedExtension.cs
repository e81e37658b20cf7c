using System;
using Dorvevia.TD.Client.Ota.Api;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// Provides a skeletal implementation of an aggregated extension.
    /// To simplify writing aggregated extensions, it's recommended
    /// for each aggregated extension implementation to inherit from this class.
    /// </summary>
    /// <typeparam name="T">The object aggregated by this extension.</typeparam>
    public class AggregatedExtension<T>: IAggregatedExtension<T> where T: class, IAggregationSupport {
        /// <summary>
        /// Holds a reference to the aggregated object on which this extension
        /// was registered.
        /// </summary>
        protected T m_owner;

        /// <summary>
        /// Override this method on a derived class to initialize extension after
        /// the owner instance has been provided.
        /// All other initialization should be performed in this method.
        /// </summary>
        /// <remarks>
        /// This method should not be called directly.
        /// </remarks>
        protected virtual void Initialize() {
        }

        /// <summary>
        /// Provides the aggregated object on which this extension was registered.
        /// </summary>
        /// <param name="owner">The aggregated object on which this extension
        /// was registered.</param>
        /// <remarks>
        /// This method should not be called directly by the author of a derived class.
        /// To initialize each extension, pass delegate to constructor or use
        /// <seealso cref="AggregationSupport{T}.InitializeAggregationSupport"/>.
        /// 
        /// When an exception occurs, <see cref="NotSupportedException"/> is thrown.
        /// Original exception can be accessed from the <see cref="NotSupportedException"/>'s
        /// <see cref="Exception.InnerException"/> property.
        /// </remarks>
        /// <exception cref="NotSupportedException">Throws when initialization error occurs.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="owner"/> is <see langword="null"/>.</exception>
        public void Initialize(T owner) {
            // A null owner is rejected before any state changes, so m_owner stays unset and
            // Initialize() is never reached.
            if (owner == null) {
                throw new ArgumentNullException("owner");
            }
            // The owner is stored before the derived Initialize() runs, so overrides can already
            // call As and Is, which delegate to m_owner.
            m_owner = owner;
            // Add post construction initialization.
            try {
                Initialize();
            } catch (NotSupportedException) {
                // A NotSupportedException from the override is rethrown as is, so callers never
                // see it wrapped twice.
                throw;
            } catch (Exception e) {
                // Any other failure is wrapped, so callers only have to catch
                // NotSupportedException; the cause stays in InnerException.
                throw new NotSupportedException(Strings.AggregatedExtensionInitializationError, e);
            }
        }

        /// <summary>
        /// Retrieves the specific extension as requested. This method delegates
        /// to the aggregated object.
        /// </summary>
        /// <typeparam name="E">The specific extension to retrieve.</typeparam>
        /// <returns>Requested extension or a <see langword="null"/> reference
        /// if the requested extension cannot be found.</returns>
        public E As<E>() where E : class, IExtension {
            // Lookups go through the owner, so one extension can reach any sibling extension
            // registered on the same owner.
            return m_owner.As<E>();
        }

        /// <summary>
        /// Checks whether the requested extension is available. This method delegates
        /// to the aggregated object.
        /// </summary>
        /// <typeparam name="E">The type of the requested extension.</typeparam>
        /// <returns><see langword="true"/> when requested extension is available or
        /// <see langword="false"/> when it is not.</returns>
        public bool Is<E>() where E : class, IExtension {
            return m_owner.Is<E>();
        }
    }
}
