/*
 * Text container dependencies: the inherited criteria-container set plus a factory turning a
 * TextCriteriaItemViewModelInput into a text criteria item view model, whose value is a plain
 * string.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="ITextCriteriaContainerViewModel"/>
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITextCriteriaContainerViewModelAggregateService : ICriteriaContainerViewModelAggregateService
	{
        Func<TextCriteriaItemViewModelInput, ITextCriteriaItemViewModel> CreateTextCriteriaItemViewModel { get; set; }
	}
}
