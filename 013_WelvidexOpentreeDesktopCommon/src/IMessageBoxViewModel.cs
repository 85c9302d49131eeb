using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A message box: a titled message with a status and buttons; pressing one stores it in
    /// ChosenResponse and closes the box.
    /// </summary>
    public interface IMessageBoxViewModel : IViewModel
    {
        string Title { get; set; }

        string Message { get; set; }

        bool RememberResponse { get; set; }

        bool AllowRememberResponse { get; set; }

        IMessageStatus Status { get; set; }

        string CheckMessage { get; set; }

        MessageBoxReturn ChosenResponse { get; set; }

        IList<AvailableButton> AvailableButtons { get; }

        System.Windows.Input.ICommand Response { get; }
    }
}
