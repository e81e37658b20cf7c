namespace Dorvevia.TD.Client.Library.WeakEvent {
    /// <summary>
    /// Base of the objects that listen to events of longer-lived objects.
    /// </summary>
    public abstract class WeakEventListener {
    }
}
