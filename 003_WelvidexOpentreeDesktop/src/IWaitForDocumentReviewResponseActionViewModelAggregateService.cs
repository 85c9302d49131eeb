/*
 * Gives the view model that waits for a document review response the application messenger, as a
 * transient aggregate.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;


namespace Welvidex.Opentree.Desktop
{

    [IocAggregateService(InstanceScope = Autofac.Extras.Bootstrap.AggregateServiceInstanceScope.Transient)]
    internal interface IWaitForDocumentReviewResponseActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
    }

}
