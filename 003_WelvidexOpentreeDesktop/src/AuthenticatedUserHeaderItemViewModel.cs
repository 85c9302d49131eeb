/*
 * Backs the header item for the signed-in user. It reads the cluster identity from the connection
 * and offers a command that opens the account settings page. The input carries the view id,
 * connection and cancellation token that the command passes on to every settings view model it
 * creates. The command closes the item's popup, then either reuses an open settings window or
 * creates and shows a new one, and finally initialises the settings with an account page. The
 * command can run only while IsBusy is false, and OperationStarted and OperationEnded bracket its
 * work.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Threading;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public class AuthenticatedUserHeaderItemViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public AuthenticatedUserHeaderItemViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty Guid counts as missing and is rejected with the same exception type as a
            // null connection.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            this.ViewId = viewId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    /// <summary>
    /// Represents the authenticated user header item view model type.
    /// </summary>
    [IocType]
    class AuthenticatedUserHeaderItemViewModel : AbstractViewModel, IAuthenticatedUserHeaderItemViewModel
    {
        private readonly IAuthenticatedUserHeaderItemViewModelAggregateService _ioc;

        private readonly AuthenticatedUserHeaderItemViewModelInput _input;

        private bool _isOpen;

        public IClusterIdentityElement ClusterIdentityElement { get; private set; }

        public bool IsOpen
        {
            get => _isOpen;
            set
            {
                _isOpen = value;
                OnPropertyChanged(nameof(IsOpen));
            }
        }

        public ICommand AccountSettingCommand { get; }

        public AuthenticatedUserHeaderItemViewModel(IAuthenticatedUserHeaderItemViewModelAggregateService ioc, AuthenticatedUserHeaderItemViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
            // Read once at construction, so later identity changes on the connection show only if
            // this property is set again.
            this.ClusterIdentityElement = this._input.Connection.Identity();

            this.AccountSettingCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    // Closes the popup before the settings window takes focus; the setter raises
                    // PropertyChanged even when the value is unchanged.
                    IsOpen = false;
                    var accountCategoryInput = new AccountCategoryViewModelInput(this._input.ViewId, this._input.Connection, this._input.CancellationToken);
                    // Created up front and used unless an open settings window already shows an
                    // account page, in which case that existing page is kept.
                    var accountCategoryViewModel = this._ioc.CreateAccountSettingsModel(accountCategoryInput);

                    ISettingsViewModel settingsModel = null;
                    if (this._ioc.ViewMediator.IsViewOpen<ISettingsViewModel>())
                    {
                        settingsModel = this._ioc.ViewMediator.BringToFront<ISettingsViewModel>();
                        if (settingsModel.CurrentView is IAccountCategoryViewModel accountCategory)
                        {
                            accountCategoryViewModel = accountCategory;
                        }
                    }
                    else
                    {
                        var settingsInput = new SettingsViewModelInput(this._input.ViewId, this._input.Connection, this._input.CancellationToken);
                        settingsModel = this._ioc.CreateSettingsViewModel(settingsInput);
                        this._ioc.ViewMediator.ShowView(this._ioc.CreateSettingsView(new SettingsViewInput(settingsModel)));
                    }
                    // Reached in both branches, so a reused window is also initialised again with
                    // the chosen account page.
                    await settingsModel.Initialise(accountCategoryViewModel);
                }
                finally
                {
                    // Runs even when creating or initialising the settings throws, so the busy
                    // bracket always closes.
                    OperationEnded();
                }
            }, o => !IsBusy);
        }
    }
}
