using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// What the view mediator resolves from the container.
    /// </summary>
    [IocAggregateService]
    internal interface IViewMediatorAggregateService
    {
    }
}
