/*
 * Shared dependencies for version criteria view models: the inherited criteria view-model set plus
 * a factory that builds the version criteria container, whose own service then creates version
 * criteria items.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation.SearchCriteria.DocumentSearch.Framework
{
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface IAbstractVersionCriteriaViewModelAggregateService : ICriteriaViewModelAggregateService
    {
        /// <summary>
        /// The Autofac function to create new <see cref="IVersionCriteriaContainerViewModel"/>.
        /// </summary>
        Func<VersionCriteriaContainerViewModelInput, IVersionCriteriaContainerViewModel> CreateVersionCriteriaContainerViewModel { get; set; }

    }
}
