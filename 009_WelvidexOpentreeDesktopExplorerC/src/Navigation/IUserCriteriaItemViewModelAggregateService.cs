/*
 * Dependencies of a user criteria item: the application messenger and a factory building a user
 * picker view model from a UserPickerViewModelInput; the picker's own service supplies the item
 * lookups.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="IUserCriteriaItemViewModel"/>.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface IUserCriteriaItemViewModelAggregateService
	{
        IApplicationMessenger ApplicationMessenger { get; set; }
        Func<UserPickerViewModelInput, IUserPickerViewModel> CreateUserPickerViewModel { get; set; }
	}
}
