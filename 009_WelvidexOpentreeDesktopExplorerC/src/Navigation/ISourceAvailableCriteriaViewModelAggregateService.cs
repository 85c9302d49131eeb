using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Dependencies for the source criteria list, resolved per dependency so each consumer gets its
    /// own bundle.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ISourceAvailableCriteriaViewModelAggregateService
    {
        /// <summary>
        /// The Autofac function to create new <see cref="ICriteriaSelectorViewModel"/>.
        /// </summary>
        Func<CriteriaSelectorViewModelInput, ICriteriaSelectorViewModel> CreateCritieriaSelectorViewModel { get; set; }

    }
}
