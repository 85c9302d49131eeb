using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// What the waiting window resolves from the container: the view mediator that closes it.
    /// </summary>
    [IocAggregateService]
    internal interface IWaitingViewModelAggregateService
    {
        IViewMediator ViewMediator { get; set; }
    }
}
