/*
 * Dependency bundle whose single factory builds a criteria selector view model from
 * CriteriaSelectorViewModelInput for the availability available-criteria view model.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IAvailabilityAvailableCriteriaViewModelAggregateService
    {
        Func<CriteriaSelectorViewModelInput, ICriteriaSelectorViewModel> CreateCritieriaSelectorViewModel { get; set; }
    }
}
