/*
 * Declares the user editor, a view model with a popup flag and delete and edit commands. Also
 * declares its transient aggregate, which supplies the messenger, a delete-user unit of work and a
 * factory for the user details content view model.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using System;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IUserEditorViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<DeleteUserUowInput, Owned<IDeleteUserUow>> DeleteUserUow { get; set; }

        Func<UserDetailsContentViewModelInput, IUserDetailsContentViewModel> CreateUserDetailsContentViewModel { get; set; }
    }

    public interface IUserEditorViewModel : IViewModel
    {
        bool IsPopupOpen { get; set; }
        ICommand DeleteCommand { get; }
        ICommand EditCommand { get; }
    }
}
