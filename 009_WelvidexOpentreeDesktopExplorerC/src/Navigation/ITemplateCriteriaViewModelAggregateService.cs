/*
 * Top of the template criteria chain: the inherited criteria view-model dependencies plus a
 * factory for the template criteria container, whose own aggregate service in turn creates the
 * template items.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="ITemplateCriteriaViewModel"/>
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITemplateCriteriaViewModelAggregateService : ICriteriaViewModelAggregateService
	{
        Func<TemplateCriteriaContainerViewModelInput, ITemplateCriteriaContainerViewModel> CreateTemplateCriteriaContainerViewModel { get; set; }

    }
}
