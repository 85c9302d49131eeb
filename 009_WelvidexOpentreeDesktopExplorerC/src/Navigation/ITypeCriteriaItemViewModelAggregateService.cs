/*
 * Dependencies of a type criteria item: a factory that builds an IFiletypePickerViewModel from a
 * FiletypePickerViewModelInput, and the application messenger, the same pairing the template, user
 * and version item services use.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="ITypeCriteriaItemViewModel"/>.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITypeCriteriaItemViewModelAggregateService
	{
        Func<FiletypePickerViewModelInput, IFiletypePickerViewModel> CreateFiletypePickerViewModel { get; set; }
        IApplicationMessenger ApplicationMessenger { get; set; }
    }
}
