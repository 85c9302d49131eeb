/*
 * Declares a versions view model. It exposes the current value, a list of available versions, a
 * type alias, a format tag, a replaceable numbering view model, and increment and decrement
 * commands.
 */
using Welvidex.Opentree.Desktop.Common;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface IVersionsViewModel : IViewModel
    {
        string CurrentValue { get; }
        INumberingViewModel NumberingViewModel { get; set; }
        ObservableCollection<string> AvailableVersions { get; }
        string VersionTypeAlias { get; }
        string FormatTag { get; }
        ICommand Increment { get; }
        ICommand Decrement { get; }
    }
}
