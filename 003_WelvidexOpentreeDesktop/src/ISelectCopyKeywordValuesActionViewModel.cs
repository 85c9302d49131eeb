/*
 * Action view model for picking keyword values in a copy. It exposes a keywords view model and a
 * Refresh command.
 */
using System.ComponentModel;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface ISelectCopyKeywordValuesActionViewModel : IActionViewModel, IViewModel, INotifyPropertyChanged
    {
        IKeywordsViewModel Keywords { get; }

        ICommand Refresh { get; }
    }
}
