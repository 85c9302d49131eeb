/*
 * Dependency bundle whose single factory builds a criteria selector view model from
 * CriteriaSelectorViewModelInput for the created-date available criteria.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface ICreatedAvailableCriteriaViewModelAggregateService
    {
        Func<CriteriaSelectorViewModelInput, ICriteriaSelectorViewModel> CreateCritieriaSelectorViewModel { get; set; }
    }
}
