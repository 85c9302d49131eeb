/*
 * Type container dependencies: the inherited criteria-container set plus a factory turning a
 * TypeCriteriaItemViewModelInput into a type criteria item, which has its own aggregate service
 * for its picker.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="ITypeCriteriaContainerViewModel"/>
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITypeCriteriaContainerViewModelAggregateService : ICriteriaContainerViewModelAggregateService
	{
        Func<TypeCriteriaItemViewModelInput, ITypeCriteriaItemViewModel> CreateTypeCriteriaItemViewModel { get; set; }
	}
}
