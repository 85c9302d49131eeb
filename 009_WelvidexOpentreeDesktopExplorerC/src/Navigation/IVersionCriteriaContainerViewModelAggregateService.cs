/*
 * Version container dependencies: the inherited criteria-container set plus a factory turning a
 * VersionCriteriaItemViewModelInput into a version criteria item; the abstract version criteria
 * service creates this container.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="IVersionCriteriaContainerViewModel"/>
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface IVersionCriteriaContainerViewModelAggregateService : ICriteriaContainerViewModelAggregateService
	{
        Func<VersionCriteriaItemViewModelInput, IVersionCriteriaItemViewModel> CreateVersionCriteriaItemViewModel { get; set; }
	}
}
