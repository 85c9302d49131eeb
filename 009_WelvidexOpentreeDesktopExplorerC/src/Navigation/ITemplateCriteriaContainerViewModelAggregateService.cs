/*
 * Template container dependencies: the inherited criteria-container set plus a factory turning a
 * TemplateCriteriaItemViewModelInput into a template criteria item view model.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITemplateCriteriaContainerViewModelAggregateService : ICriteriaContainerViewModelAggregateService
    {
        Func<TemplateCriteriaItemViewModelInput, ITemplateCriteriaItemViewModel> CreateTemplateCriteriaItemViewModel { get; set; }

    }
}
