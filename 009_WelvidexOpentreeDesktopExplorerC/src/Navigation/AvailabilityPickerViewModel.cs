/*
 * Offers the Availability enum values as a pickable list and tracks the chosen one. The
 * constructor fills DocumentAvailabilityValues once, with one AvailabilityViewModel per value.
 * Setting Value copies that item's DisplayValue into SelectedView and then raises a change
 * notification for Value. ShowDialog only sets IsOpen.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Core;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    [IocType]
    public class AvailabilityPickerViewModel : AbstractPickerViewModel, IAvailabilityPickerViewModel
    {
        public IList<IAvailabilityViewModel> DocumentAvailabilityValues { get; } = new ObservableCollection<IAvailabilityViewModel>();

        private IAvailabilityViewModel _value;
        public IAvailabilityViewModel Value
        {
            get { return _value; }
            set
            {
                // This is a reference comparison. Assigning the item that is already selected
                // returns early, so SelectedView stays as it is and no change notification is
                // raised.
                if (_value == value)
                {
                    return;
                }

                _value = value;
                SelectedView = _value.DisplayValue;
                OnPropertyChanged(nameof(Value));
            }
        }

        private IViewModel _selectedView;
        public IViewModel SelectedView 
        { 
            get { return _selectedView; }
            set { _selectedView = value; }
        }

        public AvailabilityPickerViewModel()
        {
            // Unknown is left out on purpose so it can never be picked as a criterion.
            foreach (var criteria in EnumHelper.GetValues<Availability>().Where(v => v != Availability.Unknown))
            {
                DocumentAvailabilityValues.Add(new AvailabilityViewModel(criteria));
            }
        }

        public override void ShowDialog()
        {
            IsOpen = true;
        }
    }
}
