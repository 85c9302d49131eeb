/*
 * Drives the left-hand navigation for account settings and the content shown beside it. NavigateTo
 * rebuilds Options on the dispatcher with a single user-details menu item, then runs SelectOption
 * on that item. SelectOption puts the item's settings container into ContentItem and navigates it.
 * HomeCommand builds the main settings menu and announces it with a GotoSettingMessage scoped to
 * this view's id. All of these bracket their work with OperationStarted and OperationEnded, and
 * both commands refuse to run while IsBusy is set.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Autofac.Extras.Bootstrap;
    using Common;

    /// <summary>
    /// Has no members, so Header always points at a view model with no state of its own.
    /// </summary>
    public class AccountCategoryHeaderViewModel : AbstractViewModel
    {
    }

    public class AccountCategoryViewModelInput
    {
        public Guid ViewId { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public AccountCategoryViewModelInput(Guid viewId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // Same rule as the other inputs: an empty Guid counts as missing and throws
            // ArgumentNullException.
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
    /// The left hand nav part of the interface for account type configs
    /// </summary>
    [IocType]
    internal class AccountCategoryViewModel : AbstractCategoryViewModel, IAccountCategoryViewModel
    {
        private readonly IUserDetailsCategoryViewModelAggregateService _ioc;
        private readonly AccountCategoryViewModelInput _input;
        /// <summary>
        /// Changed only through ContentItem's private setter, which raises PropertyChanged so the
        /// bound content area swaps pages.
        /// </summary>
        private IViewModel _contentItem;
        private readonly IViewModel _header;

        public IViewModel Header => this._header;

        public IViewModel ContentItem
        {
            get => this._contentItem;
            private set
            {
                this._contentItem = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the command to move to the parent setting home
        /// </summary>
        public ICommand HomeCommand { get; }

        /// <summary>
        /// Gets the command to move to a child setting page
        /// </summary>
        public ICommand SelectOption { get; }

        /// <summary>
        /// Gets the collection of items in the navigation menu
        /// </summary>
        public IList<IMenuItemViewModel> Options { get; } = new ObservableCollection<IMenuItemViewModel>();

        public AccountCategoryViewModel(IUserDetailsCategoryViewModelAggregateService ioc,AccountCategoryViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
            this._header = new AccountCategoryHeaderViewModel();

            // The message is sent before the menu's NavigateTo is awaited, so subscribers for this
            // ViewId get the menu object before its navigation has run. The finally block clears
            // the busy state even if creation or navigation throws.
            this.HomeCommand = new RelayCommand(
                async o =>
                    {
                        this.OperationStarted();
                        try
                        {
                            var vm = this._ioc.CreateSettingsMainMenuViewModel(new SettingsMainMenuViewModelInput(this._input.ViewId, this._input.Connection, this._input.CancellationToken));
                            this._ioc.ApplicationMessenger.Send<GotoSettingMessage>(new GotoSettingMessage(vm), this._input.ViewId);
                            await vm.NavigateTo();
                        }
                        finally
                        {
                            this.OperationEnded();
                        }
                    },
                _ => !this.IsBusy);

            // The parameter is cast to IMenuItemViewModel, so a non-null argument of another type
            // throws InvalidCastException. ContentItem is set before NavigateTo, so the page is
            // shown while it loads.
            this.SelectOption = new RelayCommand(
                async o =>
                    {
                        this.OperationStarted();
                        try
                        {
                            var selectedMenuItem = (IMenuItemViewModel)o;
                            var vm = selectedMenuItem.Item;
                            this.ContentItem = vm;
                            await vm.NavigateTo();
                        }
                        finally
                        {
                            this.OperationEnded();
                        }
                    },
                o => !this.IsBusy && o != null);
        }

        /// <summary>
        /// Nothing to reload. The menu is rebuilt only by NavigateTo.
        /// </summary>
        public Task Refresh()
        {
            return Task.CompletedTask;
        }

        public async Task NavigateTo()
        {
            this.OperationStarted();
            try
            {
                // Options is an ObservableCollection bound to the view, so it is changed on the
                // dispatcher. Clearing it first stops repeated navigation from stacking duplicate
                // entries.
                await this._dispatcherProvider.InvokeAsync(
                    () =>
                        {
                            this.Options.Clear();
                            this.Options.Add(this._ioc.CreateUserDetailsViewModel(new UserDetailsMenuItemViewModelInput(this._input.ViewId, this._input.Connection, this._input.CancellationToken)));

                            // First cannot fail here, because one item was just added.
                            // ICommand.Execute returns void, so NavigateTo does not wait for the
                            // selected item's navigation to finish.
                            this.SelectOption.Execute(this.Options.First());
                        },
                    this._input.CancellationToken);
            }
            finally
            {
                this.OperationEnded();
            }
        }
    }
}
