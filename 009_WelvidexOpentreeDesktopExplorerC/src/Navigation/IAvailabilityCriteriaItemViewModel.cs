/*
 * Dependencies and picker contracts for availability criteria items. An item gets the messenger
 * and a parameterless factory that returns a picker.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface IAvailabilityCriteriaItemViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<IAvailabilityPickerViewModel> CreateAvailabilityPickerViewModel { get; set; }
    }


    /// <summary>
    /// The picker is typed on IAvailabilityViewModel and lists the selectable values in
    /// DocumentAvailabilityValues.
    /// </summary>
    public interface IAvailabilityPickerViewModel : ICriteriaPicker<IAvailabilityViewModel>
    {
        IList<IAvailabilityViewModel> DocumentAvailabilityValues { get; }
    }


    /// <summary>
    /// Each value couples an Availability enum value with a separate view model used for display.
    /// </summary>
    public interface IAvailabilityViewModel : IViewModel
    {
        Availability Value { get; }

        IViewModel DisplayValue { get; }
    }
}
