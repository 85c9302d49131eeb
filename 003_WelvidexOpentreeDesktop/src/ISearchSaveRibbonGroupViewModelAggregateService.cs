/*
 * Dependencies of the search save ribbon group view model: only the application messenger,
 * resolved once per view model.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISearchSaveRibbonGroupViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
    }
}
