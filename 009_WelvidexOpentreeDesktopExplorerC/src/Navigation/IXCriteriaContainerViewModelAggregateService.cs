using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="IXCriteriaContainerViewModel"/>
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface IXCriteriaContainerViewModelAggregateService : ICriteriaContainerViewModelAggregateService
	{
        /// <summary>
        /// Takes the parent container directly instead of an input object, unlike the other item
        /// factories.
        /// </summary>
        Func<ICriteriaContainerViewModel, IXCriteriaItemViewModel> CreateXCriteriaItemViewModel { get; set; }
    }
}
