/*
 * Drives the authentication wizard page. On arrival it tries to sign in from a stored refresh
 * token, optionally counts down to an automatic login, and otherwise offers manual entry. The page
 * owns two child view models, one for the automatic path and one for manual login. SelectLoginView
 * swaps AuthenticationTemplate between them after handing each a reference back to this page. Both
 * paths end in CompleteLogin, which records ChosenUser and moves the owning startup wizard forward
 * or finishes it. NavigatedTo must run before AutomaticLogin or NavigateForwards, because it
 * creates the token sources and the owner reference.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Collections.Generic;
    using Autofac.Extras.Bootstrap;
    using System.Collections.ObjectModel;
    using System.Threading;
    using System.Windows.Controls;
    using System.Threading.Tasks;
    using System.ComponentModel;
    using Welvidex.Opentree.Desktop.Core;
    using Welvidex.Opentree.Desktop.Common;

    [IocType]
    internal class AuthenticationPageViewModel : AbstractWizardPageViewModel, IAuthenticationPageViewModel
    {
        #region Dependencies
        private readonly IAuthenticationPageViewModelAggregateService _ioc;

        private readonly AuthenticationPageViewModelInput _input;
        #endregion

        #region Local variables
        /// <summary>
        /// Cancelled to stop only the automatic-login countdown. It is replaced with a fresh source
        /// when a countdown starts after a previous cancellation.
        /// </summary>
        private CancellationTokenSource _autoLoginCancellationTokenSource;

        /// <summary>
        /// Linked to both the input token and the auto-login source, so it is cancelled when either
        /// one is. The countdown waits on this token.
        /// </summary>
        private CancellationTokenSource _combinedCancellationTokenSource;

        private IStartupViewModel _owner;

        /// <summary>
        /// Resolved from the stored refresh token in NavigatedTo. It stays null when no usable
        /// stored credential exists or authentication failed, and a null value selects the manual
        /// view.
        /// </summary>
        private IClusterIdentityElement _externalUser;

        private bool _initializingExternalUser;

        private readonly IManualLoginViewModel _manualLoginViewModel;

        private readonly IAccountsViewModel _accountsViewModel;

        private IUserAccountsViewModel _authenticationTemplate;

        #endregion

        #region Properties

        public IClusterIdentityElement ExternalUser
        {
            get { return this._externalUser; }
            set
            {
                this._externalUser = value;
                this.OnPropertyChanged(nameof(ExternalUser));
            }
        }

        public bool InitializingExternalUser
        {
            get { return this._initializingExternalUser; }
            set
            {
                this._initializingExternalUser = value;
                this.OnPropertyChanged(nameof(InitializingExternalUser));
            }
        }


        /// <summary>
        /// Set only by CompleteLogin, and before that method checks for cancellation, so it holds
        /// the user even when navigation is skipped.
        /// </summary>
        public IClusterIdentityElement ChosenUser { get; private set; }


        public IUserAccountsViewModel AuthenticationTemplate
        {
            get { return this._authenticationTemplate; }
            set
            {
                this._authenticationTemplate = value;
                this.OnPropertyChanged(nameof(AuthenticationTemplate));
            }
        }

        public IList<IMessageViewModel> Messages { get; } = new ObservableCollection<IMessageViewModel>();
        #endregion

        public AuthenticationPageViewModel(IAuthenticationPageViewModelAggregateService ioc, AuthenticationPageViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // Both children are created once here and reused for every later switch of
            // AuthenticationTemplate.
            this._accountsViewModel = this._ioc.CreateAccountsViewModel(new AccountsViewModelInput(this._input.CancellationToken));
            this._manualLoginViewModel = this._ioc.CreateManualLoginViewModel(new ManualLoginViewModelInput(this._input.CancellationToken));
        }

        #region Interface commands

        public override void Complete(CancelEventArgs e)
        {
            // Cancelling the combined source stops any pending countdown. The null check covers a
            // page that was never navigated to.
            this._combinedCancellationTokenSource?.Cancel();
        }

        public override void Cancel(CancelEventArgs e)
        {
            this._combinedCancellationTokenSource?.Cancel();
        }

        public override void NavigateForwards(CancelEventArgs e)
        {
            // Stops a countdown that is still waiting out its delay, so that countdown does not
            // call CompleteLogin after the user has moved on.
            this._autoLoginCancellationTokenSource.Cancel();

            base.NavigateForwards(e);
        }

        public override void NavigatedTo()
        {
            this._owner = (IStartupViewModel)base.Owner;
            this._autoLoginCancellationTokenSource = new CancellationTokenSource();
            // Created anew on every visit, so returning to the page starts with an uncancelled
            // countdown token.
            this._combinedCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(this._input.CancellationToken, this._autoLoginCancellationTokenSource.Token);

            this._owner.CanComplete = false;
            this._owner.CanCancel = true;

            // Forward and backward navigation stay locked until CompleteLogin enables moving
            // forward or completing.
            this._owner.CanGoForwards = false;
            this._owner.CanGoBackwards = false;

            Task.Run(async () =>
                {
                    this.InitializingExternalUser = true;

                    try
                    {
                        this.ExternalUser = await this.GetUserIdentity();

                        // Automatic login is attempted only when a stored token produced a user
                        // and the input asks for automatic authentication.
                        if (this.ExternalUser != null && this._input.AutomaticAuthentication)
                        {
                            await this.AutomaticLogin();
                        }
                    }
                    catch (Opentree.WebApi.AuthenticationFailedException)
                    {
                        // A rejected refresh token is deleted so the next start does not retry it.
                        // Other errors are only logged and leave the stored credential in place.
                        CredentialManager.ClearCredentials("Welvidex.Opentree", CredentialType.Refresh);
                    }
                    catch (Exception e)
                    {
                        Serilog.Log.Warning($"{this}: Auth failed unexpectedly");
                        Serilog.Log.Error(e.ToString());
                    }
                    finally
                    {
                        this.InitializingExternalUser = false;

                        // Shows the manual view when no user was resolved and the accounts view
                        // otherwise. This also runs after an automatic login has finished.
                        await this.SelectLoginView(this.ExternalUser == null);
                    }
                },
                this._input.CancellationToken).FailFastOnException();
        }
        #endregion

        /// <summary>
        /// Shows the accounts view, waits three seconds, then completes login with the user
        /// captured on entry, unless the countdown was cancelled in the meantime. A cancelled delay
        /// throws TaskCanceledException out to the caller.
        /// </summary>
        public async Task AutomaticLogin()
        {
            // Captured before any await, so a later change to ExternalUser does not change which
            // user this countdown logs in.
            var authenticatedUser = this.ExternalUser;
            await this.SelectLoginView(manualAuthentication: false);

            // If an earlier countdown was cancelled, both sources are replaced so that this
            // countdown can run. The input token is linked again, so if the input token was the
            // one cancelled, the new combined token starts out cancelled.
            if (this._combinedCancellationTokenSource?.Token.IsCancellationRequested == true)
            {
                this._autoLoginCancellationTokenSource.Dispose();
                this._combinedCancellationTokenSource.Dispose();

                this._autoLoginCancellationTokenSource = new CancellationTokenSource();
                this._combinedCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(this._input.CancellationToken, this._autoLoginCancellationTokenSource.Token);
            }

            await System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(3), this._combinedCancellationTokenSource.Token);

            // Checked again because cancellation can arrive just as the delay completes.
            if (!this._combinedCancellationTokenSource.Token.IsCancellationRequested)
            {
                this.CompleteLogin(authenticatedUser, this._combinedCancellationTokenSource.Token);
            }

        }

        public async Task CancelAutomaticLogin(bool manualAuthentication)
        {
            // Only the auto-login source is cancelled, so the input token and the wizard stay
            // live.
            this._autoLoginCancellationTokenSource?.Cancel();

            await this.SelectLoginView(manualAuthentication);
        }

        /// <summary>
        /// With useSavedCredentials the already resolved ExternalUser is used and no authentication
        /// call is made. Otherwise the credentials go through the authenticate unit of work. After
        /// CompleteLogin, saveCredentials either stores the refresh token under the user's name or
        /// removes any stored refresh credential. Failures other than cancellation add an error
        /// message.
        /// </summary>
        public async Task ManualLogin(AuthenticationCredentials credentials, bool saveCredentials = false, bool useSavedCredentials = false)
        {
            this.OperationStarted();

            try
            {
                var authenticatedUser = useSavedCredentials ? this.ExternalUser :
                    await this._ioc.AuthenticateUow(new Core.Service.Identity.AuthenticateUowInput(this._ioc.ApplicationInfo.SessionId, credentials, this._ioc.NetworkDomain.Connection, this._input.CancellationToken)).Run();

                try
                {
                    // If the input token is already cancelled, Task.Run never runs CompleteLogin
                    // and the await throws TaskCanceledException. The credential-saving step is
                    // then skipped as well.
                    await Task.Run(() => { this.CompleteLogin(authenticatedUser, this._input.CancellationToken); }, this._input.CancellationToken);

                    if (saveCredentials)
                    {
                        CredentialManager.WriteCredential(authenticatedUser.Identity.Username, authenticatedUser.RefreshToken, CredentialPersistence.UntilDeleted, CredentialType.Refresh);
                    }
                    else
                    {
                        CredentialManager.ClearCredentials("Welvidex.Opentree", CredentialType.Refresh);
                    }
                }
                catch (TaskCanceledException)
                {
                    Serilog.Log.Debug($"{this}: Manual login task was cancelled.");
                }
                catch (OperationCanceledException)
                {
                    Serilog.Log.Debug($"{this}: Manual login operation was cancelled");
                }
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e.ToString());
                _dispatcherProvider.Invoke(() =>
                    {
                        this.Messages.Add(new MessageViewModel()
                        {
                            IsMainMessage = false,
                            Message = "Authentication failed.",
                            Status = new ErrorStatus(),
                            Arrangement = Arrangement.Row,
                        });
                    });
            }
            finally
            {
                this.OperationEnded();
            }
        }

        /// <summary>
        /// Records the user, clears the displayed login view and advances the owner wizard: forward
        /// when more pages remain, otherwise to finish. A null user throws before anything changes.
        /// A cancelled token returns with no navigation.
        /// </summary>
        public void CompleteLogin(IClusterIdentityElement user, CancellationToken cancellationToken)
        {
            this.ChosenUser = user ?? throw new ArgumentNullException(nameof(user));

            this.AuthenticationTemplate = null;

            this.OperationStarted();

            try
            {
                if (cancellationToken.IsCancellationRequested) { return; }

                if (this._owner.MorePagesAvailable())
                {
                    // Enabled first because NavigatedTo set it to false.
                    this._owner.CanGoForwards = true;
                    this._owner.NavigateForwards.Execute(null);
                }
                else
                {
                    this._owner.CanComplete = true;
                    this._owner.Finish.Execute(null);
                }
            }
            catch
            {
                // Both login paths reach CompleteLogin from inside Task.Run, so the error message
                // is added through the dispatcher provider rather than on the calling thread.
                _dispatcherProvider.Invoke(() =>
                    {
                        this.Messages.Add(new MessageViewModel()
                        {
                            IsMainMessage = false,
                            Message = "Authentication Failed.",
                            Status = new ErrorStatus(),
                            Arrangement = Arrangement.Row,
                        });
                    });
            }
            finally
            {
                this.OperationEnded();
            }
        }

        #region Local functions
        /// <summary>
        /// Returns null unless the stored refresh credential has both a username and a token. The
        /// token, kept in the password field, is exchanged for a user, and the stored persistence
        /// is attached to that user as a CredentialElement.
        /// </summary>
        private async Task<IClusterIdentityElement> GetUserIdentity()
        {
            IClusterIdentityElement user = null;

            var existingCredentials = CredentialManager.ReadCredential("Welvidex.Opentree", CredentialType.Refresh);

            if (existingCredentials != null 
                && !string.IsNullOrWhiteSpace(existingCredentials.UserName) 
                && !string.IsNullOrWhiteSpace(existingCredentials.Password))
            {
                user = await _ioc
                    .AuthenticateFromRefreshTokenUow(new Core.Service.Identity.AuthenticateFromRefreshTokenUowInput(this._ioc.ApplicationInfo.SessionId, existingCredentials.Password, this._ioc.NetworkDomain.Connection, this._input.CancellationToken))
                    .Run();

                if (user != null)
                {
                    user.AddElement(new CredentialElement() { Persistence = existingCredentials.Persistence });
                }
            }

            return user;
        }

        private async Task SelectLoginView(bool manualAuthentication)
        {
            // False selects the accounts view for automatic login; true selects the manual login
            // view.
            IUserAccountsViewModel viewmodel = !manualAuthentication ? this._accountsViewModel as IUserAccountsViewModel : this._manualLoginViewModel as IUserAccountsViewModel;

            // The child is initialized before it is assigned, so AuthenticationTemplate never
            // exposes a child without its page reference. For the manual view, this also waits for
            // that view's user lookups.
            await viewmodel.Initialize(this);

            this.AuthenticationTemplate = viewmodel;
        }
        #endregion
    }
}
