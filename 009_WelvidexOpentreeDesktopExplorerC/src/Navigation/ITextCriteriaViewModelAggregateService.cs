using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="ITextCriteriaViewModel"/>
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITextCriteriaViewModelAggregateService : ICriteriaViewModelAggregateService
	{
        /// <summary>
        /// Factory for the text container; every call builds a new container view model from the
        /// input.
        /// </summary>
        Func<TextCriteriaContainerViewModelInput, ITextCriteriaContainerViewModel> CreateTextCriteriaContainerViewModel { get; set; }

    }
}
