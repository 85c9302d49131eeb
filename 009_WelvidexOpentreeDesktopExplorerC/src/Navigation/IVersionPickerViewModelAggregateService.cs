using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="IVersionPickerViewModel"/>.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface IVersionPickerViewModelAggregateService
	{
        /// <summary>
        /// Each call returns an Owned unit of work that the caller must dispose after loading
        /// versions.
        /// </summary>
        Func<GetVersionCriteriaItemsUowInput, Owned<IGetVersionCriteriaItemsUow>> GetVersionCriteriaItemsUow { get; set; }
    }
}
