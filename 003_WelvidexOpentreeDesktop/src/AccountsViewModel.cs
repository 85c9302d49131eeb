/*
 * Presents the automatic-login choice inside the authentication page. Its commands either start
 * the page's delayed automatic login or cancel it and switch to another login view. The class
 * holds no login logic of its own: Initialize must be called with the owning page before either
 * command runs, because both commands dereference AuthenticationPage. LoginCommand marks the view
 * as connecting while it awaits the page's AutomaticLogin, and it treats cancellation as a normal
 * outcome that is logged at debug level.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading;
    using Welvidex.Opentree.Desktop.Core;
    using Welvidex.Opentree.Desktop.Common;
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using System.Windows.Input;

    /// <summary>
    /// Carries the cancellation token that the authentication page passes down when it creates this
    /// view model through its aggregate service.
    /// </summary>
    public class AccountsViewModelInput
    {
        public CancellationToken CancellationToken { get; }

        public AccountsViewModelInput(CancellationToken cancellationToken)
        {
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class AccountsViewModel : AbstractViewModel, IAccountsViewModel
    {
        #region Dependencies
        private readonly IAccountsViewModelAggregateService _ioc;

        private readonly AccountsViewModelInput _input;
        #endregion

        #region Local variables
        private IAuthenticationPageViewModel _authenticationPage;

        private bool _connecting;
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

        /// <summary>
        /// True only while LoginCommand is awaiting the automatic login. The finally block resets
        /// it, so it clears on success, on cancellation and on error alike.
        /// </summary>
        public bool Connecting
        {
            get { return this._connecting; }

            set
            {
                this._connecting = value;
                this.OnPropertyChanged(nameof(Connecting));
            }
        }

        public ICommand CancelAutomaticLogin { get; }
        
        public ICommand LoginCommand { get; }

        #endregion

        public AccountsViewModel(IAccountsViewModelAggregateService ioc, AccountsViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // Passes true, so cancelling the countdown switches the page to the manual login view
            // rather than reselecting this one.
            this.CancelAutomaticLogin = new RelayCommand(o => { this.AuthenticationPage.CancelAutomaticLogin(true); }, o => !this.IsBusy);

            this.LoginCommand = new RelayCommand(async o =>
                {
                    this.Connecting = true;
                    // OperationStarted and OperationEnded bracket the await, with the end in
                    // finally, so they stay paired on every path out of the login.
                    this.OperationStarted();
                    try
                    {
                        await this.AuthenticationPage.AutomaticLogin();
                    }
                    catch (TaskCanceledException)
                    {
                        // The page's three-second Task.Delay throws this when its countdown token
                        // is cancelled. It is caught before OperationCanceledException, its base
                        // type, only to log a distinct message.
                        Serilog.Log.Debug($"{this}: Automatic login task was cancelled");
                    }
                    catch (OperationCanceledException)
                    {
                        Serilog.Log.Debug($"{this}: Automatic login operation was cancelled");
                    }
                    finally
                    {
                        this.Connecting = false;
                        this.OperationEnded();
                    }

                },
                o => !this.IsBusy);
        }

        /// <summary>
        /// The authentication page calls this each time it switches to this view. It only records
        /// the page and returns an already completed task, so awaiting it never yields.
        /// </summary>
        public Task Initialize(IAuthenticationPageViewModel authenticationPage)
        {
            this.AuthenticationPage = authenticationPage ?? throw new ArgumentNullException(nameof(authenticationPage));

            return Task.CompletedTask;
        }
    }
}
