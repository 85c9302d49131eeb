/*
 * An action view model for folder security. It adds four read-only commands to the base action
 * view model: block and unblock, and add and remove a team.
 */
using System.ComponentModel;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface IManageFolderSecurityActionViewModel : IActionViewModel, IViewModel, INotifyPropertyChanged
    {
        ICommand Block { get; }
        ICommand Unblock { get; }
        ICommand AddTeam { get; }
        ICommand RemoveTeam { get; }
    }
}
