
namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A picker, shown on its own or inside a picker dialog.
    /// </summary>
    public interface IPickerViewModel : IViewModel
    {
        bool ShowAcceptAndCancelButtons { get; set; }

        System.Windows.Input.ICommand CancelDialogCommand { get; }

        bool IsOpen { get; set; }

        void ShowDialog();
    }
}
