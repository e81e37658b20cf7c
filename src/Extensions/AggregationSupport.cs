using Dorvevia.TD.Client.Library.Logger;
using Dorvevia.TD.Client.Library;
using TDAPIOLELib;
using Dorvevia.TD.Client.Ota.Api.Extensions;
using Dorvevia.TD.Client.Ota.Api.LowLevel;
using Dorvevia.TD.Client.Ota.Api;
namespace Dorvevia.TD.Client.Ota.Core.Extensions
{
	/// <summary>
	/// Base class for aggregation support, the class need be aggregated into other class,
	/// express some bahaviors and also express those behaviors transparently in the container
	/// class
	/// </summary>
	public class AggregationSupport<T,U>: Aggregator<T>, IAggregatedExtension<U> where U: class, IAggregationSupport where T: class ,IAggregationSupport 
	{
		/// <summary>
		/// Set through Owner, which never lets it refer to this object.
		/// </summary>
		U m_owner;
        protected override E DelegateAsUp<E>() {
            // Without an owner there is nothing to delegate upward to.
            if (m_owner == null)
                return null;
            return m_owner.As<E>();
        }

        protected override bool DelegateIsUp<E>() {
            if (m_owner != null) return m_owner.Is<E>();
            return false;
        }

		public U Owner
		{
			get { return m_owner; }
			set {
                //no reference cycles.
                if ((object)value == this)
                    value = null;
				m_owner = value; 
			}
		}
	}
}
