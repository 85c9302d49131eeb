/*
 * Extends the shared criteria view-model dependencies with a factory that builds the source
 * criteria container from a SourceCriteriaContainerViewModelInput, linking the criteria level to
 * the container level.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="SourceCriteriaViewModel"/>
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ISourceCriteriaViewModelAggregateService : ICriteriaViewModelAggregateService
    {
        Func<SourceCriteriaContainerViewModelInput, ISourceCriteriaContainerViewModel> CreateSourceCriteriaContainerViewModel { get; set; }
    }
}
