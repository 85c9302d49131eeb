/*
 * Runs the security settings category. NavigateTo fills a side menu with the teams and users items
 * and opens the first as content. Selecting an item swaps ContentItem and navigates into it, and
 * Refresh passes through to that content. The home command rebuilds the settings main menu and
 * announces it with a GotoSettingMessage on the view's messenger channel. Each command and
 * NavigateTo wraps its work in OperationStarted and OperationEnded, and the commands refuse to run
 * while IsBusy is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public class SecurityCategoryViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public SecurityCategoryViewModelInput(
            Guid viewId,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                // An empty view id throws ArgumentNullException; the home command later uses this
                // id as the messenger channel key.
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class SecurityCategoryViewModel : AbstractCategoryViewModel, ISecurityCategoryViewModel
    {
        private readonly ISecurityCategoryViewModelAggregateService _ioc;
        private readonly SecurityCategoryViewModelInput _input;
        /// <summary>
        /// Backing field for ContentItem. Only SelectOption assigns it, through the private setter,
        /// so bindings are notified.
        /// </summary>
        private IViewModel _contentItem;
        private readonly IViewModel _header;

        public ICommand HomeCommand { get; }
        public ICommand SelectOption { get; }
        /// <summary>
        /// Rebuilt from scratch on each NavigateTo, with teams first and users second.
        /// </summary>
        public IList<IMenuItemViewModel> Options { get; } = new ObservableCollection<IMenuItemViewModel>();
        public IViewModel Header => _header;
        public IViewModel ContentItem
        {
            get => _contentItem;
            private set
            {
                _contentItem = value;
                // Change notification lets anything bound to ContentItem pick up the newly
                // selected option.
                OnPropertyChanged(nameof(ContentItem));
            }
        }

        public SecurityCategoryViewModel(
            ISecurityCategoryViewModelAggregateService ioc,
            SecurityCategoryViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            _header = new SecurityCategoryHeaderViewModel();

            // Creates the main menu on the dispatcher and sends it on the ViewId channel with no
            // return target, then awaits its NavigateTo. The finally block clears the busy state
            // even if creation or navigation throws.
            HomeCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    var viewModel = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateSettingsMainMenuViewModel(
                            new SettingsMainMenuViewModelInput(
                                _input.ViewId,
                                _input.Connection,
                                _input.CancellationToken)),
                        DispatcherPriority.Normal,
                        _input.CancellationToken);
                    _ioc.ApplicationMessenger.Send(new GotoSettingMessage(viewModel, null), _input.ViewId);
                    await viewModel.NavigateTo();
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy);
            SelectOption = new RelayCommand(async o =>
            {
                // A parameter that is not a menu item is ignored; the can-execute check already
                // refuses null and busy states.
                if (o is IMenuItemViewModel option)
                {
                    OperationStarted();
                    try
                    {
                        var viewModel = option.Item;
                        // ContentItem changes before the item's NavigateTo is awaited, so bindings
                        // switch to the new content while it is still loading.
                        ContentItem = viewModel;
                        await viewModel.NavigateTo();
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }
            }, o => !IsBusy && o != null);
        }

        /// <summary>
        /// Refreshes only when the current content is a settings container. Before any selection,
        /// or for other content, it completes without doing anything.
        /// </summary>
        public async Task Refresh()
        {
            if (ContentItem is ISettingsContainerViewModel viewModel)
            {
                await viewModel.Refresh();
            }
        }

        /// <summary>
        /// Clearing first stops repeated navigation from duplicating items, and both items get this
        /// view model as their parent. Options.First cannot fail because two items are added just
        /// before it. ICommand.Execute returns void, so this method does not await the first item's
        /// NavigateTo.
        /// </summary>
        public async Task NavigateTo()
        {
            OperationStarted();
            try
            {
                await _dispatcherProvider.InvokeAsync(
                    () =>
                    {
                        Options.Clear();
                        Options.Add(
                            _ioc.CreateTeamsMenuItemViewModel(
                                new TeamsMenuItemViewModelInput(
                                    _input.ViewId,
                                    this,
                                    _input.Connection,
                                    _input.CancellationToken)));
                        Options.Add(
                            _ioc.CreateUsersMenuItemViewModel(
                                new UsersMenuItemViewModelInput(
                                    _input.ViewId,
                                    this,
                                    _input.Connection,
                                    _input.CancellationToken)));

                        // default selection
                        SelectOption.Execute(Options.First());
                    },
                    DispatcherPriority.Normal,
                    _input.CancellationToken);
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
