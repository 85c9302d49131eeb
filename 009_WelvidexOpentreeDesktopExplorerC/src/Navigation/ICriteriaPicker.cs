/*
 * A picker view model that holds a typed Value and the view currently selected within it.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public interface ICriteriaPicker<TObjectType> : IPickerViewModel
    {
        TObjectType Value { get; set; }

        IViewModel SelectedView { get; set; }
    }
}
