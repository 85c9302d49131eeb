namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// An object that is handed the UI dispatcher provider when the container activates it.
    /// </summary>
    public interface IDispatcherProviderConsumer
    {
        void SetDispatcherProvider(ICoreUIDispatcherProvider dispatcherProvider);
    }
}
