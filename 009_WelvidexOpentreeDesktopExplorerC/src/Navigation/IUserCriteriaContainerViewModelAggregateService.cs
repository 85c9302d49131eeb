/*
 * User container dependencies: the inherited criteria-container set plus a factory turning a
 * UserCriteriaItemViewModelInput into a user criteria item view model whose value is a
 * CriteriaItemValueDto.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="IUserCriteriaContainerViewModel"/>
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface IUserCriteriaContainerViewModelAggregateService : ICriteriaContainerViewModelAggregateService
	{
        Func<UserCriteriaItemViewModelInput, IUserCriteriaItemViewModel> CreateUserCriteriaItemViewModel { get; set; }
	}
}
