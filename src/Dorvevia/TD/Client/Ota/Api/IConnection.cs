namespace Dorvevia.TD.Client.Ota.Api {
    /// <summary>
    /// A connection to a project.
    /// </summary>
    public interface IConnection: IAggregationSupport {
    }
}
