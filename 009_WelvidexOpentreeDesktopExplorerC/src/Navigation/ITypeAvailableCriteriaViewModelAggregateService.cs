/*
 * Gives the type available-criteria view model a single factory that builds a criteria selector
 * view model from a CriteriaSelectorViewModelInput, the same factory shape as the template
 * available-criteria service.
 */
using Autofac.Extras.Bootstrap;
using System;
using Welvidex.Opentree.Desktop.Core;


namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITypeAvailableCriteriaViewModelAggregateService
    {
        /// <summary>
        /// The Autofac function to create new <see cref="ICriteriaSelectorViewModel"/>.
        /// </summary>
        Func<CriteriaSelectorViewModelInput, ICriteriaSelectorViewModel> CreateCritieriaSelectorViewModel { get; set; }

    }
}
