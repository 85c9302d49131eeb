/*
 * Dependencies of a version criteria item: a factory building a version picker view model from a
 * VersionPickerViewModelInput, and the application messenger, the same pairing the type and user
 * item services use.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="IVersionCriteriaItemViewModel"/>.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface IVersionCriteriaItemViewModelAggregateService
	{
        Func<VersionPickerViewModelInput, IVersionPickerViewModel> CreateVersionPickerViewModel { get; set; }
        IApplicationMessenger ApplicationMessenger { get; set; }
    }
}
