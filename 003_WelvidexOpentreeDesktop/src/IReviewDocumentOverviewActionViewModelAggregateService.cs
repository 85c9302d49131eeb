/*
 * Bundles the dependencies of the review document overview action view model, which here is only
 * the application messenger, resolved once per view model.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface IReviewDocumentOverviewActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
    }
}
