using System;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Text that is validated as it is edited.
    /// </summary>
    public interface IValidateText : IViewModel
    {
        string CurrentValue { get; }

        string Value { get; set; }

        bool IsDirty { get; }

        bool IsValid { get; }

        bool ShowError { get; }

        Action ValueHasChanged { get; }

        System.Windows.Input.ICommand FocusCommand { get; }

        System.Windows.Input.ICommand KeyUpCommand { get; }
    }
}
