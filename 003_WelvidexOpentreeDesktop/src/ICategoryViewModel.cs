/*
 * Observable contract for a settings category: header and content view models, a list of option
 * menu items, and a Home command.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface ICategoryViewModel : IViewModel, INotifyPropertyChanged
    {
        IViewModel Header { get; }

        IViewModel ContentItem { get; }

        IList<IMenuItemViewModel> Options { get; }

        ICommand HomeCommand { get; }
    }
}
