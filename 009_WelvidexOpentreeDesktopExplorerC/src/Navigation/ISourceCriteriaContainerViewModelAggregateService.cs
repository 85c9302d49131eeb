/*
 * Adds one factory to the dependencies inherited from ICriteriaContainerViewModelAggregateService,
 * so the source criteria container can build a source criteria item view model from each
 * SourceCriteriaItemViewModelInput it is given.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="SourceCriteriaContainerViewModel"/>
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ISourceCriteriaContainerViewModelAggregateService : ICriteriaContainerViewModelAggregateService
	{
        Func<SourceCriteriaItemViewModelInput, ISourceCriteriaItemViewModel> CreateSourceCriteriaItemViewModel { get; set; }
	}
}
