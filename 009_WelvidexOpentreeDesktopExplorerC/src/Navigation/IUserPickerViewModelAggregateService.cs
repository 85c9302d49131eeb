/*
 * Dependencies of the user picker: three factories, one each for availability, created and
 * last-edited lookups, each turning its own input record into an Owned lookup object.
 */
using Autofac.Extras.Bootstrap;
using System;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// An IoC service-locator for dependencies of <see cref="IUserPickerViewModel"/>.
    /// </summary>
    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface IUserPickerViewModelAggregateService
	{
        /// <summary>
        /// These three factory names line up one-to-one with the UserListType members Availability,
        /// Created and LastEdited.
        /// </summary>
        Func<GetAvailabilityCriteriaItemsUowInput, Owned<IGetAvailabilityCriteriaItemsUow>> GetAvailabilityCriteriaItemsUow { get; set; }
        Func<GetCreatedCriteriaItemsUowInput, Owned<IGetCreatedCriteriaItemsUow>> GetCreatedCriteriaItemsUow { get; set; }
        Func<GetLastEditedCriteriaItemsUowInput, Owned<IGetLastEditedCriteriaItemsUow>> GetLastEditedCriteriaItemsUow { get; set; }
    }
}
