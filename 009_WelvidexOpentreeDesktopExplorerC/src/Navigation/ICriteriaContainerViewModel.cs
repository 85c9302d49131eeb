/*
 * Contract for one criterion slot inside a conjunction. The slot holds the criteria item, the
 * current comparison mode taken from AvailableModes, and a mode picker dialog. Flags control
 * whether the slot can be removed, whether its mode can change and whether it is shown by default.
 * The bundle here is the base that the date-time and availability container bundles extend.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    public interface ICriteriaContainerViewModel : IViewModel
    {
        IList<ISearchComparisionTypeViewModel> AvailableModes { get; }

        IConjunctionViewModel Conjunction { get; }

        IModePickerViewModel Dialog { get; }

        bool CanRemoveCriteria { get; set; }

        bool AllowModeChange { get; set; }

        bool VisibleByDefault { get; set; }

        ICriteriaItemViewModel CriteriaItem { get; set; }

        ISearchComparisionTypeViewModel CurrentMode { get; set; }

        ICommand ShowModeDialogCommand { get; }

        ICommand RemoveCriteriaCommand { get; }

        /// <summary>
        /// Items call this to tell their container that their value changed; Conjunction is the
        /// route back to the owning group.
        /// </summary>
        void ValueHasChanged();

        /// <summary>
        /// Lets a container report whether its item holds a usable search value.
        /// </summary>
        bool HasValidSearchValue();
    }


    [IocAggregateService(AggregateServiceInstanceScope.PerCall)]
    interface ICriteriaContainerViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<ModePickerViewModelInput, IModePickerViewModel> CreateModePickerViewModel { get; set; }

        /// <summary>
        /// Parameterless factory: every call creates a separate mode view model, so each entry in
        /// AvailableModes can have its own instance.
        /// </summary>
        Func<ISearchComparisionTypeViewModel> CreateModeViewModel { get; set; }
    }
}
