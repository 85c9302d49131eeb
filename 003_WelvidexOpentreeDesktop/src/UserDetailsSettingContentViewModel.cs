/*
 * The user-details settings page. It shows the connection's identity and offers logout, a password
 * change and cancelling all of the user's tasks. SavePasswordCommand runs a ChangePasswordUow with
 * the typed passwords, clears both fields on success and sets PasswordErr on failure. The cancel
 * command only logs its failures. Refresh and NavigateTo do nothing, so the page is ready once
 * constructed, and callers awaiting them continue immediately.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Autofac.Extras.Bootstrap;
    using Common;
    using Serilog;

    public class UserDetailsSettingContentViewModelInput
    {
        public Guid ViewId { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public UserDetailsSettingContentViewModelInput(Guid viewId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            this.ViewId = viewId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class UserDetailsSettingContentViewModel : AbstractViewModel, IUserDetailsSettingContentViewModel
    {
        private readonly IUserDetailsSettingContentViewModelAggregateService _ioc;
        private readonly UserDetailsSettingContentViewModelInput _input;

        private string _oldPassword;
        private string _newPassword;
        private string _passwordErr;

        /// <summary>
        /// Read once in the constructor and never refreshed, so it reflects the identity the
        /// connection held at that moment.
        /// </summary>
        public IClusterIdentityElement ClusterIdentityElement { get; private set; }

        public string OldPassword
        {
            get => _oldPassword;
            set
            {
                _oldPassword = value;
                OnPropertyChanged();
            }
        }
        public string NewPassword
        {
            get => _newPassword;
            set
            {
                _newPassword = value;
                OnPropertyChanged();
            }
        }
        public string PasswordErr
        {
            get => _passwordErr;
            private set
            {
                _passwordErr = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Neither busy-tracked nor awaited: it only sends a LogoutMessage, with no view id, for
        /// other handlers to act on.
        /// </summary>
        public ICommand LogoutCommand { get; }

        public ICommand SavePasswordCommand { get; }

        public ICommand CancelAllTasksCommand { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserDetailsSettingContentViewModel" /> class.
        /// </summary>
        /// <param name="ioc">The IoC container that was used to construct this view model.</param>
        /// <param name="input">The required input for this view model.</param>
        public UserDetailsSettingContentViewModel(IUserDetailsSettingContentViewModelAggregateService ioc, UserDetailsSettingContentViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            ClusterIdentityElement = _input.Connection.Identity();

            LogoutCommand = new RelayCommand(o =>
            {
                _ioc.ApplicationMessenger.Send(new LogoutMessage());
            }, o => !IsBusy);

            SavePasswordCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    // Cleared before each attempt so an earlier failure message does not linger
                    // after a retry.
                    PasswordErr = string.Empty;

                    // The CanExecute rule below matches ChangePasswordUowInput, which throws on
                    // blank passwords. If that throws anyway, the catch shows it as an ordinary
                    // failure.
                    var uow = _ioc.ChangePasswordUow(new ChangePasswordUowInput(OldPassword, NewPassword, _input.Connection, _input.CancellationToken));
                    await uow.Run();
                    // Chained assignment: both fields become empty and each raises
                    // PropertyChanged, which also disables the command until new text is entered.
                    OldPassword =
                    NewPassword = string.Empty;
                }
                catch (Exception ex)
                {
                    // Every exception, cancellation included, ends up here. The full exception is
                    // logged, the user sees only a generic message, and the typed passwords are
                    // kept for another try.
                    Log.Warning($"{this}: Failed to change password");
                    Log.Error(ex.ToString());
                    PasswordErr = "Failed to change password";
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy && !string.IsNullOrWhiteSpace(OldPassword) && !string.IsNullOrWhiteSpace(NewPassword));

            // Failures are logged and nothing is shown to the user, unlike the password change.
            CancelAllTasksCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    var uow = _ioc.CancelAllUserTasksUow(new CancelAllUserTasksUowInput(_input.Connection, _input.CancellationToken));
                    await uow.Run();
                }
                catch (Exception ex)
                {
                    Log.Warning($"{this}: Failed cancel all tasks");
                    Log.Error(ex.ToString());
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy);
        }

        /// <summary>
        /// No state to reload, so SettingsViewModel's back-navigation refresh finishes at once.
        /// </summary>
        public Task Refresh()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Everything is prepared in the constructor, so navigating here has nothing to load.
        /// </summary>
        public Task NavigateTo()
        {
            return Task.CompletedTask;
        }
    }
}
