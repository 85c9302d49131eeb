/*
 * Covers the user details setting content. Its aggregate supplies the messenger plus
 * change-password and cancel-all-user-tasks units of work. The view model exposes the cluster
 * identity, old and new password text, a read-only password error, and commands for logging out
 * and saving the password.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using System;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IUserDetailsSettingContentViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<ChangePasswordUowInput, Owned<IChangePasswordUow>> ChangePasswordUow { get; set; }

        Func<CancelAllUserTasksUowInput, Owned<ICancelAllUserTasksUow>> CancelAllUserTasksUow { get; set; }
    }

    public interface IUserDetailsSettingContentViewModel : ISettingsContainerViewModel
    {
        IClusterIdentityElement ClusterIdentityElement { get; }
        string OldPassword { get; set; }
        string NewPassword { get; set; }
        string PasswordErr { get; }
        ICommand LogoutCommand { get; }
        ICommand SavePasswordCommand { get; }
    }
}
