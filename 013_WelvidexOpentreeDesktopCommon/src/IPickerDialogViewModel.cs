using System;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// The dialog around a picker: it accepts or cancels for it.
    /// </summary>
    public interface IPickerDialogViewModel : IWindowViewModel
    {
        Predicate<object> CanAccept { get; set; }

        IPickerViewModel PickerViewModel { get; }

        bool DialogAccepted { get; set; }

        System.Windows.Input.ICommand AcceptDialogCommand { get; }

        System.Windows.Input.ICommand CancelDialogCommand { get; }
    }
}
