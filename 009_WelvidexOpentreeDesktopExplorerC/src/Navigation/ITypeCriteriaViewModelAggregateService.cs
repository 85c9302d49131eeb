using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="ITypeCriteriaViewModel"/>
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITypeCriteriaViewModelAggregateService : ICriteriaViewModelAggregateService
	{
        /// <summary>
        /// Factory for the type container; every call builds a new container view model from the
        /// input.
        /// </summary>
        Func<TypeCriteriaContainerViewModelInput, ITypeCriteriaContainerViewModel> CreateTypeCriteriaContainerViewModel { get; set; }

    }
}
