using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;
using System;
using Autofac.Extras.Bootstrap;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Dependencies for a favourite tree node, created fresh per aggregate.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.NewInstancePerAggregate)]
    interface IFavouriteViewModelAggregateService
    {
        /// <summary>
        /// The messenger for issuing MVVM messages.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// A function to create an uow for the GetPath
        /// </summary>
        Func<NavigateToFavouriteUowInput, Owned<INavigateToFavouriteUow>> GotoPathUow { get; set; }
    }
}
