/*
 * Dependencies of the search location ribbon group view model: only the application messenger,
 * resolved once per view model.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISearchLocationRibbonGroupViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
    }
}
