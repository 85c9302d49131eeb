/*
 * Gives the template available-criteria view model a single factory, which builds a criteria
 * selector view model from a CriteriaSelectorViewModelInput.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITemplateAvailableCriteriaViewModelAggregateService
    {
        Func<CriteriaSelectorViewModelInput, ICriteriaSelectorViewModel> CreateCritieriaSelectorViewModel { get; set; }

    }
}
