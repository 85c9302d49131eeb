/*
 * Dependency bundle, in PerCall scope, that hands a criteria item model only the application
 * messenger.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IAbstractCriteriaItemModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
    }
}
