namespace Dorvevia.TD.Client.Ota.Api {
    /// <summary>
    /// Marks a type that can be requested from an aggregation owner through As and Is.
    /// </summary>
    public interface IExtension {
    }

    /// <summary>
    /// An object that answers requests for extensions: itself or what it aggregates.
    /// </summary>
    public interface IAggregationSupport {
        E As<E>() where E : class, IExtension;
        bool Is<E>() where E : class, IExtension;
    }

    /// <summary>
    /// An extension registered on an aggregation owner of type <typeparamref name="T"/>.
    /// </summary>
    public interface IAggregatedExtension<T>: IAggregationSupport where T : class, IAggregationSupport {
        void Initialize(T owner);
    }
}
