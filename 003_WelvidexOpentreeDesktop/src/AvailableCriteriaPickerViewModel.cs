/*
 * Holds the criteria groups offered by a criteria picker in an observable list, so bound views see
 * groups being added or removed.
 */
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Welvidex.Opentree.Desktop
{
    public class AvailableCriteriaPickerViewModel : AbstractViewModel
    {
        public IList<IAvailableCriteriaGroupViewModel> CriteriaItems { get; } = new ObservableCollection<IAvailableCriteriaGroupViewModel>();

        public AvailableCriteriaPickerViewModel()
        {
        }
    }
}
