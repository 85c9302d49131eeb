/*
 * Dependency bundle, marked instance-per-dependency, that gives the active task context menu item
 * the application messenger.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IActiveTaskContextMenuItemViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
    }
}
