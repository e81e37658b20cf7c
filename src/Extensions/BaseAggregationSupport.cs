using System;
using System.Collections.Generic;

using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Ota.Api;
namespace Dorvevia.TD.Client.Ota.Core.Extensions {
	
	/// <summary>
	/// Every OTA extension implements this interface to support
	/// the various aggregation operations:
	/// 1. If a supporting type wants to expose itself as an extension,
	/// it can delegate all the extensions of its contained typesystem
	/// to the aggregate root.
	/// 2. If a supportin gtype defines some things as its own extension, and the
	/// aggregation target (aggregate Root) does not expose the same type then
	/// the aggregate type should forward it to the contained one.
	/// <example>
	/// ITestFactory.As&lt;IProgramFactory&gt; does not work because IProgramFactory is essentially a privilege.
	/// However itestFactory.As(IProgramFactory) is what we have.
	/// </example>
	/// 
	/// </summary>
    public abstract class BaseAggregationSupport : DisposableObject , IAggregationSupport {
        /// <summary>
        /// One slot per operation; _EnumSize_ only sizes the array, so a new operation must be
        /// added before it and get its own list below.
        /// </summary>
        protected enum ReenterableOp { As , Is , _EnumSize_};
        IList<Type>[] m_insideReenterableOp = new IList<Type>[(int)ReenterableOp._EnumSize_] { new List<Type>() , new List<Type>()};
		/// <summary>
		/// This method calles the As method of aggregated object.
		/// like root.As&gt;MyImpl1&lt;(), MyImpl1 may ask MyRoot.As&lt;MyImpl2&gt;(which
		/// says well I'm not MyImpl2, let me ask my container.. and call Container.As&lt;MyImpl2&gt;()
		/// which would call MyRoot.As&lt;MyImpl2&gt;() if MyImpl2 is indeed one of my interfaces due to me being root!
		/// </summary>
		protected abstract E DelegateAsUp<E>() where E : class, IExtension;
        protected abstract E DelegateAsDown<E>() where E : class, IExtension;
        protected abstract bool DelegateIsUp<E>() where E : class, IExtension;
        protected abstract bool DelegateIsDown<E>() where E : class, IExtension;

        /// <summary>
        /// True while As or Is for this same extension type is already running on this object,
        /// which is how a delegation loop between root and aggregated parts is cut short.
        /// </summary>
        protected bool IsInside<E>(ReenterableOp op) where E : IExtension {
            return m_insideReenterableOp[(int)op].Contains(typeof(E));
        }

        protected void Enter<E>(ReenterableOp op) where E : IExtension {
            m_insideReenterableOp[(int)op].Add(typeof(E));
        }

        /// <summary>
        /// Drops the newest entry rather than typeof(E); correct only because Enter and Leave are
        /// always paired in nesting order by the try/finally callers.
        /// </summary>
        protected void Leave<E>(ReenterableOp op) where E : IExtension {
            m_insideReenterableOp[(int)op].RemoveAt(m_insideReenterableOp[(int)op].Count-1);
        }
		/// <summary>
		/// Order is self, then contained members (down), then owner (up); a re-entrant call for the
		/// same type returns null so a cycle ends instead of recursing forever.
		/// </summary>
		public E As<E>() where E:class,IExtension
		{
            if (IsInside<E>(ReenterableOp.As))
                return null;
            // Must come before any delegation, otherwise a member asking back up would re-enter
            // and recurse.
            Enter<E>(ReenterableOp.As);
            E me = default(E);
            try
            {
                me = this as E;
                ///If I'm not the casting interface and my container is make my casting agent to cast on my behalf via my container
                if (me == null)
                {
                    ///Ask me (my members) whether they can serve this request
                    ///
                    me = DelegateAsDown<E>();
                    if (me == null)
                        me = DelegateAsUp<E>();
                }
            }
            finally
            {
                // In finally so an exception from a delegate still clears the marker; a stale
                // marker would make every later As for this type return null.
                Leave<E>(ReenterableOp.As);
            }
			return me;
		}
		
		/// <summary>
		/// Same guard and order as As; a re-entrant call answers false.
		/// </summary>
		public bool Is<E>() where E: class, IExtension
		{
            if (IsInside<E>(ReenterableOp.Is))
                return false;
            Enter<E>(ReenterableOp.Is);
            bool result = false;
            try
            {
                result = (this as E != null);
                if (!result)
                {
                    // Down is tried first; up is only asked when no member supports the type.
                    result = DelegateIsDown<E>() || DelegateIsUp<E>();
                }
            }
            finally { 
                Leave<E>(ReenterableOp.Is);
            }
			return result;
		}
	}
}
