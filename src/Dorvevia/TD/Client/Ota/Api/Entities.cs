namespace Dorvevia.TD.Client.Ota.Api {
    /// <summary>
    /// An entity of the project: a row of a factory's table.
    /// </summary>
    public interface IBaseEntity {
    }
}
