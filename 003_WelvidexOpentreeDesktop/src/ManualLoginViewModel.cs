/*
 * Backs the manual login view of the authentication page. It collects a username and password,
 * offers sign-in with a stored token or with default credentials, and hands each choice to the
 * page's ManualLogin. Initialize must receive the page first. It then looks up the stored-token
 * user and the default-credentials user in parallel, and each lookup is bracketed by
 * OperationStarted and OperationEnded. These lookups fill ExternalUser, DomainUser, Username and
 * UsingSavedCredentials, and those values decide which commands are enabled and whether a saved
 * token replaces the typed password.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Security;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.Core;
    using Autofac.Extras.Bootstrap;

    public class ManualLoginViewModelInput
    {
        public CancellationToken CancellationToken { get; }

        public ManualLoginViewModelInput(CancellationToken cancellationToken)
        {
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class ManualLoginViewModel : AbstractViewModel, IManualLoginViewModel
    {
        #region Dependencies
        private readonly IManualLoginViewModelAggregateService _ioc;

        private readonly ManualLoginViewModelInput _input;
        #endregion

        #region Local variables
        private IAuthenticationPageViewModel _authenticationPage;

        private IClusterIdentityElement _externalUser;

        /// <summary>
        /// User resolved with DefaultCredentials. It stays null when that attempt fails, which
        /// keeps DomainLoginCommand disabled.
        /// </summary>
        private IClusterIdentityElement _domainUser;

        private string _username;

        private string _password;

        private bool _saveCredentials;

        /// <summary>
        /// True only when the stored token resolved a user whose authentication source lacks
        /// "windows" and who has a refresh token. NextCommand passes this flag, so ManualLogin
        /// reuses the page's ExternalUser instead of sending the typed password.
        /// </summary>
        private bool _usingSavedCredentials;
        #endregion

        #region Properties

        public IAuthenticationPageViewModel AuthenticationPage
        {
            get { return this._authenticationPage; }
            set
            {
                this._authenticationPage = value;
                this.OnPropertyChanged(nameof(AuthenticationPage));
            }
        }

        public IClusterIdentityElement ExternalUser
        {
            get { return this._externalUser; }
            set
            {
                this._externalUser = value;
                this.OnPropertyChanged(nameof(ExternalUser));
                this.OnPropertyChanged(nameof(UsingSavedCredentials));
            }
        }

        public IClusterIdentityElement DomainUser
        {
            get { return this._domainUser; }
            set
            {
                this._domainUser = value;
                this.OnPropertyChanged(nameof(DomainUser));
                this.OnPropertyChanged(nameof(UsingSavedCredentials));
            }
        }

        public string Username
        {
            get { return this._username; }
            set
            {
                this._username = value;
                this.OnPropertyChanged(nameof(Username));
            }
        }

        public string Password
        {
            get { return this._password; }
            set
            {
                this._password = value;
                this.OnPropertyChanged(nameof(Password));
            }
        }

        public bool SaveCredentials
        {
            get { return this._saveCredentials; }
            set
            {
                this._saveCredentials = value;
                this.OnPropertyChanged(nameof(SaveCredentials));
            }
        }

        public bool UsingSavedCredentials
        {
            get { return this._usingSavedCredentials; }
            set
            {
                this._usingSavedCredentials = value;
                this.OnPropertyChanged(nameof(UsingSavedCredentials));
            }
        }

        public ICommand NextCommand { get; }

        public ICommand DomainLoginCommand { get; }
        #endregion

        public ManualLoginViewModel(IManualLoginViewModelAggregateService ioc, ManualLoginViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // Enabled only when the view is not busy and both fields are non-empty, even when
            // saved credentials will be used. In that case ManualLogin ignores the
            // UsernameCredentials built here.
            this.NextCommand = new RelayCommand(o => { this.AuthenticationPage.ManualLogin(new UsernameCredentials(Username, Password), this.SaveCredentials, this.UsingSavedCredentials); }, o => !IsBusy && !string.IsNullOrEmpty(this.Username) && !string.IsNullOrEmpty(this.Password));

            // Domain login always asks the page to save the resulting refresh token, and it is
            // enabled only once a DomainUser has been resolved.
            this.DomainLoginCommand = new RelayCommand(o => { this.AuthenticationPage.ManualLogin(new DefaultCredentials(), saveCredentials: true); }, o => !IsBusy && this.DomainUser != null);
        }

        public async Task Initialize(IAuthenticationPageViewModel authenticationPage)
        {
            this.OperationStarted();

            try
            {
                this.AuthenticationPage = authenticationPage ?? throw new ArgumentNullException(nameof(authenticationPage));

                // Both lookups start together and WhenAll waits for both. Each lookup catches its
                // own authentication errors, so one failure does not cut the other short.
                await Task.WhenAll(new[] { this.SetExternalUser(), this.SetDomainUser() });
            } finally {
                this.OperationEnded();
            }
        }

        private async Task SetDomainUser()
        {
            this.OperationStarted();
            try
            {
                // A failure, including cancellation, leaves DomainUser at its previous value and
                // is only logged.
                this.DomainUser = await this._ioc
                .AuthenticateUow(new Core.Service.Identity.AuthenticateUowInput(this._ioc.ApplicationInfo.SessionId, new DefaultCredentials(), this._ioc.NetworkDomain.Connection, this._input.CancellationToken))
                .Run();

            }
            catch (Exception)
            {
                Serilog.Log.Debug($"{this}: Unable to authenticate with domain user");
            }
            finally
            {
                this.OperationEnded();
            }
        }

        private async Task SetExternalUser()
        {
            this.OperationStarted();

            // Only the token is required here, whereas the page's own lookup also requires a
            // non-blank username.
            var existingCredentials = CredentialManager.ReadCredential("Welvidex.Opentree", CredentialType.Refresh);

            if (existingCredentials != null && !string.IsNullOrWhiteSpace(existingCredentials.Password))
            {
                try
                {
                    this.ExternalUser = await this._ioc
                        .AuthenticateFromRefreshTokenUow(new Core.Service.Identity.AuthenticateFromRefreshTokenUowInput(this._ioc.ApplicationInfo.SessionId, existingCredentials.Password, this._ioc.NetworkDomain.Connection, this._input.CancellationToken ))
                        .Run();

                    var customExternalUser = this.ExternalUser;
                    if (customExternalUser != null)
                    {
                        customExternalUser.AddElement(new CredentialElement() { Persistence = existingCredentials.Persistence });

                        // Indicate that user credentials are stored
                        if (!customExternalUser.Identity.AuthenticationSource.Contains("windows"))
                        {
                            // Contains is case-sensitive, so only sources containing lowercase
                            // "windows" are skipped. For all other users the stored username is
                            // prefilled and saved-credential mode is enabled.
                            this.Username = this.ExternalUser.Identity.Username;
                            this.UsingSavedCredentials = this.ExternalUser?.RefreshToken != null;
                        }
                    }

                }
                catch (Opentree.WebApi.AuthenticationFailedException)
                {
                    Serilog.Log.Debug($"{this}: unable to authenticate with refresh token, clearing stored credentials");
                    // A rejected token is removed and saved-credential mode is turned off, so the
                    // user must type a password.
                    CredentialManager.ClearCredentials("Welvidex.Opentree", CredentialType.Refresh);
                    this.UsingSavedCredentials = false;
                }
                catch (Exception)
                {
                    // Cancellation or an unreachable server says nothing about the token, so it is kept.
                    Serilog.Log.Debug($"{this}: refresh token login failed, keeping stored credentials");
                    this.UsingSavedCredentials = false;
                }
            }

            // Reached when no stored token exists and after every caught outcome of the token
            // attempt, because both catches swallow their exceptions.
            this.OperationEnded();
        }
    }
}
