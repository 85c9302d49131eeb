/*
 * Version-date criteria dependencies: the inherited criteria view-model set plus a factory for a
 * date-time criteria container, the same factory signature the user criteria service carries.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="IVersionDateCriteriaViewModel"/>
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface IVersionDateCriteriaViewModelAggregateService : ICriteriaViewModelAggregateService
	{
        Func<DateTimeCriteriaContainerViewModelInput, IDateTimeCriteriaContainerViewModel> CreateDateTimeCriteriaContainerViewModel { get; set; }

    }
}
