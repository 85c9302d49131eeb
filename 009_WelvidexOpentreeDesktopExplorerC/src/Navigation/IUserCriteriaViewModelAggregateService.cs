/*
 * Top of the user criteria chain: the inherited criteria view-model dependencies plus two
 * container factories.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="IUserCriteriaViewModel"/>
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface IUserCriteriaViewModelAggregateService : ICriteriaViewModelAggregateService
	{
        Func<UserCriteriaContainerViewModelInput, IUserCriteriaContainerViewModel> CreateUserCriteriaContainerViewModel { get; set; }
        /// <summary>
        /// A date-time container factory sits beside the user container factory; the version-date
        /// criteria service carries the same DateTimeCriteriaContainerViewModelInput factory.
        /// </summary>
        Func<DateTimeCriteriaContainerViewModelInput, IDateTimeCriteriaContainerViewModel> CreateDateTimeCriteriaContainerViewModel { get; set; }
    }
}
