using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    //this service must have unique parameter signature,
    [IocAggregateService(AggregateServiceInstanceScope.NewInstancePerAggregate)]
    interface IExitApplicationViewModelAggregateService
    {
        /// <summary>
        /// The messenger for issuing MVVM messages.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }
        /// <summary>
        /// Settings available to the exit action alongside the messenger.
        /// </summary>
        ISettings Settings { get; set; }
    }
}
