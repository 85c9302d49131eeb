/*
 * Supplies the actions for one user in a popup: deleting the user and opening that user's settings
 * page. Both commands close the popup first and bracket their work with OperationStarted and
 * OperationEnded, and they can run only while not busy. The user, menu model, connection and token
 * all come from the input, which ties each editor to one user details view model.
 */
using System;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public class UserEditorViewModelInput
    {
        public Guid ViewId { get; }
        public IUserDetailsContentViewModel UserViewModel { get; }
        public ISettingsContainerViewModel UserMenuModel { get; }
        public Welvidex.Opentree.IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public UserEditorViewModelInput(Guid viewId, IUserDetailsContentViewModel userViewModel, ISettingsContainerViewModel userMenuModel, Welvidex.Opentree.IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty view id is rejected; the edit command later uses it as the messenger token.
            if (viewId == Guid.Empty) throw new ArgumentNullException(nameof(viewId));
            ViewId = viewId;
            UserViewModel = userViewModel ?? throw new ArgumentNullException(nameof(userViewModel));
            UserMenuModel = userMenuModel ?? throw new ArgumentNullException(nameof(userMenuModel));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class UserEditorViewModel : AbstractViewModel, IUserEditorViewModel
    {
        private readonly IUserEditorViewModelAggregateService _ioc;
        private readonly UserEditorViewModelInput _input;
        private bool _isPopupOpen;

        public UserEditorViewModel(IUserEditorViewModelAggregateService ioc, UserEditorViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            DeleteCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                // Cancellation is ignored silently. Unauthorized HTTP errors fail the filter and
                // propagate. Any other failure is logged as a warning with the user id, followed
                // by the full exception, and the command then ends normally.
                try
                {
                    IsPopupOpen = false;
                    // The id is read from the user view model when the command runs, so it
                    // reflects an id assigned after that user was created.
                    await _ioc.DeleteUserUow.Invoke(new DeleteUserUowInput(_input.UserViewModel.UserId, _input.Connection, input.CancellationToken)).Run();
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception ex) when (!(ex is WebApi.HttpRequestUnauthorizedException))
                {
                    Serilog.Log.Warning($"{this}: Deleting user {_input.UserViewModel.UserId} failed");
                    Serilog.Log.Error(ex.ToString());
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy);

            EditCommand = new RelayCommand((object o) =>
            {
                OperationStarted();
                try
                {
                    IsPopupOpen = false;
                    // Carries this user's view model and the settings menu model, and is sent with
                    // the window's ViewId as the token.
                    _ioc.ApplicationMessenger.Send(new GotoSettingMessage(_input.UserViewModel, _input.UserMenuModel), _input.ViewId);
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy);
        }

        public bool IsPopupOpen
        {
            get => _isPopupOpen;
            set
            {
                _isPopupOpen = value;
                OnPropertyChanged(nameof(IsPopupOpen));
            }
        }

        public ICommand DeleteCommand { get; }

        public ICommand EditCommand { get; }
    }
}
