using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// What the activation command resolves from the container: the UI dispatcher provider it
    /// hands to each activated view model.
    /// </summary>
    [IocAggregateService]
    public interface ISetDispatcherProviderOnActivationAggregateService
    {
        ICoreUIDispatcherProvider DispatcherProvider { get; set; }
    }
}
