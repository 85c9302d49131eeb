/*
 * Drives the main explorer window. The constructor builds the context menu provider, the explorer,
 * the application menu and five ribbon tab view models through the aggregate service. All of them
 * share the input connection and one linked cancellation token. It also wires logout handling and
 * three commands that persist window size, position and ribbon pin state. Initialise must run
 * next: it creates the view on the server, fits the saved window geometry onto the screen, and
 * starts SetupView, which initialises the children together and subscribes to side panel and tab
 * messages for this view. CloseView is reached from window closing or a logged-out message, runs
 * once, unregisters messages, closes the server view and disposes the children.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl;
using Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu;
using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;
using Serilog;
using Size = System.Windows.Size;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// This view model controls the main ribbon window of the explorer
    /// </summary>
    [IocType]
    internal class MainWindowViewModel : AbstractViewModel, IMainWindowViewModel, IClosingNotify
    {
        // Input
        private readonly IMainWindowViewModelAggregateService _ioc;
        /// <summary>
        /// Supplies the connection, path and caller's cancellation token used throughout. It is
        /// never null after construction.
        /// </summary>
        private readonly MainWindowViewModelInput             _input;

        // Private State
        private readonly CancellationTokenSource _viewModelCancellationTokenSource;
        /// <summary>
        /// Cancels when either this view model's own source or the input token cancels. Its token
        /// goes to every child and to most units of work created here.
        /// </summary>
        private readonly CancellationTokenSource _combinedTokenSource;

        /// <summary>
        /// True only while Initialise runs. While it is set, all three commands report that they
        /// cannot execute.
        /// </summary>
        private          bool                                   _initialising;
        private          Size                                   _windowDimensions;
        private          (double Left, double Top)              _windowPosition;
        private          IViewModel                             _currentView;
        private          IAuthenticatedUserHeaderItemViewModel  _userDetailsPreview;
        private          IBackgroundOperationManagerViewModel   _backgroundOperationManager;
        private          IHomeRibbonTabViewModel                _homeTab;
        private          IViewRibbonTabViewModel                _viewTab;
        private          IToolsRibbonTabViewModel               _toolsTab;
        private          ISearchRibbonTabViewModel              _searchTab;
        private          IReferenceRibbonTabViewModel           _referenceTab;
        /// <summary>
        /// Holds the result of CreateViewUow. It is null until Initialise receives that result, and
        /// it is read by ViewId, SetWindowSize, SetupView and CloseView.
        /// </summary>
        private          CreateViewResponse                     _viewInformation;
        private          IApplicationMenuViewModel              _applicationMenu;
        private readonly IExplorerContextMenuProvider           _contextMenuProvider;
        private          bool                                   _isRibbonPinned;
        /// <summary>
        /// Set by the first CloseView call so that any later call returns at once.
        /// </summary>
        private          bool                                   _viewClosed;

        // Externally visible props
        public IExplorerViewModel Explorer { get; private set; }
        /// <summary>
        /// Reads through _viewInformation, so it is only usable after Initialise has created the
        /// view.
        /// </summary>
        public Guid               ViewId              => _viewInformation.ViewId;
        public Size               WindowDimensions { get => _windowDimensions; set {_windowDimensions = value; OnPropertyChanged(nameof(WindowDimensions));}}
        public (double Left, double Top)  WindowPosition { get => _windowPosition; set {_windowPosition = value; OnPropertyChanged(nameof(WindowPosition));}}
        public bool               IsRibbonPinned   { get => _isRibbonPinned; set {_isRibbonPinned = value; OnPropertyChanged(nameof(IsRibbonPinned));}}
        public IViewModel         CurrentView { get => _currentView; set { _currentView = value; OnPropertyChanged(nameof(CurrentView)); } }
        public IAuthenticatedUserHeaderItemViewModel UserDetailsPreview { get => _userDetailsPreview; set { _userDetailsPreview = value; OnPropertyChanged(nameof(UserDetailsPreview)); } }
        public IApplicationMenuViewModel  ApplicationMenu { get => _applicationMenu; set { _applicationMenu = value; OnPropertyChanged(nameof(ApplicationMenu)); } }
        public IHomeRibbonTabViewModel    HomeTab { get => _homeTab; set { _homeTab = value; OnPropertyChanged(nameof(HomeTab)); } }
        public IViewRibbonTabViewModel    ViewTab { get => _viewTab; set { _viewTab = value; OnPropertyChanged(nameof(ViewTab)); } }
        public IToolsRibbonTabViewModel   ToolsTab { get => _toolsTab; set { _toolsTab = value; OnPropertyChanged(nameof(ToolsTab)); } }
        public IReferenceRibbonTabViewModel ReferenceTab { get => _referenceTab; set { _referenceTab = value; OnPropertyChanged(nameof(ReferenceTab)); } }
        public ISearchRibbonTabViewModel  SearchTab   { get => _searchTab;  set { _searchTab  = value; OnPropertyChanged(nameof(SearchTab));  } }
        public IBackgroundOperationManagerViewModel      BackgroundOperationManager { get => _backgroundOperationManager; set { _backgroundOperationManager = value; OnPropertyChanged(nameof(BackgroundOperationManager)); } }

        public ICommand WindowDimensionsChangedCommand { get; }
        public ICommand WindowPositionChangedCommand   { get; }
        public ICommand RibbonPinUpdatedCommand        { get; }

        public MainWindowViewModel(IMainWindowViewModelAggregateService ioc, MainWindowViewModelInput input)
        {
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            _viewModelCancellationTokenSource = new CancellationTokenSource();
            // The linked source is created before any child view model so that every input below
            // can carry the combined token.
            _combinedTokenSource              = CancellationTokenSource.CreateLinkedTokenSource(_viewModelCancellationTokenSource.Token, _input.CancellationToken);

            // The context menu provider is built before the explorer because the explorer's input
            // takes it.
            _contextMenuProvider = _ioc.CreateExplorerContextMenuProvider(
                new ExplorerContextMenuProviderInput(
                    input.Connection,
                    _combinedTokenSource.Token));

            Explorer = _ioc.CreateExplorerViewModel(
                new ExplorerViewModelInput(
                    _contextMenuProvider,
                    _input.Connection,
                    _combinedTokenSource.Token));

            _applicationMenu = _ioc.CreateApplicationMenuViewModel(
                new ApplicationMenuViewModelInput(_input.Connection, _combinedTokenSource.Token));

            _homeTab = _ioc.CreateHomeTabViewModel(
                new HomeRibbonTabViewModelInput(
                    _input.Connection,
                    _combinedTokenSource.Token));

            _viewTab = _ioc.CreateViewTabViewModel(
                new ViewRibbonTabViewModelInput(
                    _input.Connection,
                    _combinedTokenSource.Token));

            _toolsTab = _ioc.CreateToolsTabViewModel(
                new ToolsRibbonTabViewModelInput(
                    _input.Connection,
                    _combinedTokenSource.Token));

            _referenceTab = _ioc.CreateReferenceTabViewModel(
                new ReferenceRibbonTabViewModelInput(
                    _input.Connection,
                    _combinedTokenSource.Token));

            _searchTab = _ioc.CreateSearchTabViewModel(
                new SearchRibbonTabViewModelInput(
                    _input.Connection,
                    _combinedTokenSource.Token));

            // Taken from the aggregate service rather than created. It is set through the
            // property, so PropertyChanged is raised, unlike the tab fields above, which are set
            // directly.
            BackgroundOperationManager = _ioc.BackgroundOperationManager;

            // Answers every logout query by leaving IsCancelled false, so this view never holds
            // back a logout.
            _ioc.ApplicationMessenger.Register<QueryLogoutMessage>(this, n => n.IsCancelled = false, keepTargetAlive: true);

            // On logout, the server view and child resources are released first. Then the window
            // is closed through the view mediator on the dispatcher at Send priority, and only
            // after that is the stored token credential cleared.
            _ioc.ApplicationMessenger.RegisterAsync<LoggedOutMessage>(this, async n =>
            {
                // Paired with OperationEnded in the finally block, as in every handler and command
                // here, so the pair stays balanced when a step throws.
                OperationStarted();
                try
                {
                    await CloseView();
                    await _dispatcherProvider.InvokeAsync(() => _ioc.ViewMediator.CloseView(this), System.Windows.Threading.DispatcherPriority.Send, _input.CancellationToken);
                    CredentialManager.ClearCredentials("Welvidex.Opentree", CredentialType.Token);
                }
                finally
                {
                    OperationEnded();
                }
            }, keepTargetAlive: true);

            // Each command runs a unit of work with the input connection and the combined token.
            WindowDimensionsChangedCommand = new RelayCommand(async o =>
                                                              {
                                                                  OperationStarted();
                                                                  try
                                                                  {
                                                                      // The parameter must be a System.Windows.Size. Any
                                                                      // other type throws InvalidCastException inside the
                                                                      // try, and the finally still ends the operation.
                                                                      var size = (Size)o;
                                                                      await _ioc.WindowDimensionsChangedUow(new WindowDimensionsChangedUowInput(size.Width, size.Height, _input.Connection, _combinedTokenSource.Token)).Run();
                                                                  }
                                                                  finally
                                                                  {
                                                                      OperationEnded();
                                                                  }
                                                              }, o => !_initialising);
            WindowPositionChangedCommand = new RelayCommand(async o =>
                                                            {
                                                                OperationStarted();
                                                                try
                                                                {
                                                                    // Unboxes the parameter, which must be exactly a
                                                                    // (double Left, double Top) value tuple.
                                                                    var position = ((double Left, double Top))o;
                                                                    await _ioc.WindowPositionChangedUow(new WindowPositionChangedUowInput(position.Left, position.Top, _input.Connection, _combinedTokenSource.Token)).Run();
                                                                }
                                                                finally
                                                                {
                                                                    OperationEnded();
                                                                }
                                                            }, o => !_initialising);
            RibbonPinUpdatedCommand = new RelayCommand(async o =>
                                                       {
                                                           OperationStarted();
                                                           try
                                                           {
                                                               // Sends the current IsRibbonPinned value, not the
                                                               // command parameter, so the saved state is whatever
                                                               // the property holds when the command runs.
                                                               await _ioc.RibbonPinUpdatedUow(new RibbonPinUpdatedUowInput(IsRibbonPinned, _input.Connection, _combinedTokenSource.Token)).Run();
                                                           }
                                                           finally
                                                           {
                                                               OperationEnded();
                                                           }
                                                       }, o => !_initialising);
        }

        /// <summary>
        /// Must be called after construction. _initialising stays true for the whole body and is
        /// cleared in finally even when a step throws.
        /// </summary>
        public async Task Initialise()
        {
            OperationStarted();
            try
            {
                _initialising = true;

                // Create view. This view will record as 'in use' until the user closes or logs out
                _viewInformation = await _ioc.CreateViewUow(new CreateViewUowInput(_input.Path, _input.Connection, _combinedTokenSource.Token)).Run();

                // The explorer becomes the displayed view as soon as the server view exists.
                CurrentView = Explorer;

                // Saved X and Y are clamped to at least 0 before they choose a working area. For
                // example, a saved position of (-8, -8) is treated as (0, 0).
                SetWindowSize(Math.Max(0, _viewInformation.ViewState.Position.X), Math.Max(0, _viewInformation.ViewState.Position.Y), _viewInformation.ViewState.Dimensions.WindowWidth, _viewInformation.ViewState.Dimensions.WindowHeight);

                // The pin state is restored while _initialising is still true.
                IsRibbonPinned      = _viewInformation.ViewState.IsRibbonPinned;

                // Registers the messages and initialises the children after the geometry has been
                // applied.
                SetupView();
            }
            finally
            {
                _initialising = false;
                OperationEnded();
            }
        }

        /// <summary>
        /// Fits the saved geometry onto the working area found for the saved top-left point. The
        /// fallback is a window at 95% of that area, centred in it; the point is truncated to
        /// integers for the lookup.
        /// </summary>
        private void SetWindowSize(double left, double top, double width, double height)
        {
            // Make application size 95% of working area
            // Grab an appropriate working area, based on the position of the window
            var workingArea = _ioc.ViewMediator.GetWorkingArea(new Point((int)left, (int)top));

            var desiredWidth  = workingArea.Width;
            var adjustedWidth = desiredWidth * 0.95;
            // For a working area 1920 wide at Left 0, adjustedWidth is 1824 and adjustedLeft is 0
            // + (1920 - 1824) / 2 = 48, which centres the 95% width.
            var adjustedLeft  = workingArea.Left + (desiredWidth - adjustedWidth) / 2;

            var desiredHeight  = workingArea.Height;
            var adjustedHeight = desiredHeight * 0.95;
            // Likewise, a height of 1040 at Top 0 gives adjustedHeight 988 and adjustedTop 26.
            var adjustedTop    = workingArea.Top + (desiredHeight - adjustedHeight) / 2;

            // First run, no window settings
            if (width == 0 && height == 0)
            {
                // A width and height of both 0 mark a first run. The fallback size is at least 300
                // by 300, and the explorer's left and right panels get default widths of 300 and
                // 350. If only one of the two is 0, this branch is skipped.
                width   = Math.Max(300, adjustedWidth);
                height  = Math.Max(300, adjustedHeight);
                left    = adjustedLeft;
                top     = adjustedTop;
                _viewInformation.ViewState.Explorer.LeftPanel.DesiredWidth = 300;
                _viewInformation.ViewState.Explorer.RightPanel.DesiredWidth = 350;
            }

            // This test is independent of the first-run test. Whenever the review panel's right
            // width is 0, it is reset to 300 and the left width to 0.
            if (_viewInformation.ViewState.ReviewPanel.RightPanel.DesiredWidth == 0)
            {
                _viewInformation.ViewState.ReviewPanel.LeftPanel.DesiredWidth  = 0;
                _viewInformation.ViewState.ReviewPanel.RightPanel.DesiredWidth = 300;
            }

            // Check we arent off screen, but we have to do it after we might set our initial width, as that depends on how this shapes up
            if (left + width >= workingArea.Right)
            {
                // Only the right and bottom edges are tested. With the 1920-wide area, a saved
                // left of 1000 and width of 1000 reach 2000 >= 1920, so the window falls back to
                // width 1824 at left 48. The height is tested separately in the same way.
                width = adjustedWidth;
                left  = adjustedLeft;
            }

            if (top + height >= workingArea.Bottom)
            {
                height = adjustedHeight;
                top    = adjustedTop;
            }

            // Setting both properties raises PropertyChanged for each.
            WindowPosition    = (left, top);
            WindowDimensions  = new Size(width, height);
        }

        /// <summary>
        /// Any failure in the first block is logged and swallowed, so the message registrations
        /// after it still happen even when the children did not initialise.
        /// </summary>
        private async Task SetupView()
        {
            OperationStarted();

            // Note:
            // If any part of this operation fails, the entire explorer will be broken.
            try
            {
                // The view manager is told about the view before any child is initialised.
                await _ioc.ViewManager.ViewCreated(_viewInformation);
                // The user details view model is created on the dispatcher thread at Send
                // priority, using the combined token.
                UserDetailsPreview = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateUserDetailsViewModel(
                                                                               new AuthenticatedUserHeaderItemViewModelInput(
                                                                                   _viewInformation.ViewId,
                                                                                   _input.Connection,
                                                                                   _combinedTokenSource.Token)), System.Windows.Threading.DispatcherPriority.Send, _combinedTokenSource.Token);

                // The children and the notification manager initialise concurrently. Task.WhenAll
                // waits for all of them and rethrows a failure, which the catch below logs. Only
                // the view tab also receives the explorer's right panel identifier.
                await Task.WhenAll(Explorer.CreateView(_viewInformation),
                                   _contextMenuProvider.Initialise(_viewInformation.ViewId),
                                   _applicationMenu.Initialise(_viewInformation.ViewId),
                                   _homeTab.Initialise(_viewInformation.ViewId),
                                   _viewTab.Initialise(_viewInformation.ViewState.Explorer.RightPanel.RightPanelIdentifier, _viewInformation.ViewId),
                                   _toolsTab.Initialise(_viewInformation.ViewId),
                                   _referenceTab.Initialise(_viewInformation.ViewId),
                                   _searchTab.Initialise(_viewInformation.ViewId),
                                   _ioc.NotificationManager.Connect(_input.Connection, _combinedTokenSource.Token));
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: An error occurred during initialisation");
                Log.Error(e.ToString());
            }
            finally
            {
                OperationEnded();
            }

            // Each registration below passes this view's id. Opening a side panel records its
            // panel identifier through SidePanelOpenedUow, using the input token rather than the
            // combined one.
            _ioc.ApplicationMessenger.Register<SidePanelTaskStartMessage>(this, _viewInformation.ViewId, true, async n =>
            {
                OperationStarted();
                try
                {
                    await _ioc.SidePanelOpenedUow(new SidePanelOpenedUowInput(n.Task.PanelIdentifier, _input.Connection, _input.CancellationToken)).Run();
                }
                finally
                {
                    OperationEnded();
                }
            }, true);

            // Closing, cancelling and completing a side panel task all run the same
            // SidePanelClosedUow.
            _ioc.ApplicationMessenger.Register<SidePanelTaskCloseMessage>(this, _viewInformation.ViewId, true, async n =>
            {
                OperationStarted();
                try
                {
                    await _ioc.SidePanelClosedUow(new SidePanelClosedUowInput(_input.Connection, _input.CancellationToken)).Run();
                }
                finally
                {
                    OperationEnded();
                }
            }, true);
            _ioc.ApplicationMessenger.Register<SidePanelTaskCancelledMessage>(this, _viewInformation.ViewId, true, async n =>
            {
                OperationStarted();
                try
                {
                    await _ioc.SidePanelClosedUow(new SidePanelClosedUowInput(_input.Connection, _input.CancellationToken)).Run();
                }
                finally
                {
                    OperationEnded();
                }
            }, true);
            _ioc.ApplicationMessenger.Register<SidePanelTaskCompleteMessage>(this, _viewInformation.ViewId, true, async n =>
            {
                OperationStarted();
                try
                {
                    await _ioc.SidePanelClosedUow(new SidePanelClosedUowInput(_input.Connection, _input.CancellationToken)).Run();
                }
                finally
                {
                    OperationEnded();
                }
            }, true);

            // When the tools tab is deselected, the home tab is selected. Deselecting any other
            // tab changes nothing here.
            _ioc.ApplicationMessenger.Register<TabDeselectedMessage>(this, _viewInformation.ViewId, true, n =>
            {
                if (n.Tab is IToolsRibbonTabViewModel)
                {
                    HomeTab.IsSelected = true;
                }
            }, true);
        }

        /// <summary>
        /// Leaves e.Cancel untouched and hands off to CloseView.
        /// </summary>
        public async void Closing(System.ComponentModel.CancelEventArgs e)
        {
            await CloseView();
        }

        /// <summary>
        /// Unregister from the messenger, close & clean up the view and dispose child resources.
        /// Errors while closing the view on the server are logged, not rethrown.
        /// </summary>
        private async Task CloseView()
        {
            // Both Closing and the logged-out handler reach this point. The flag is set before the
            // first await, so whichever call comes second returns here.
            if (_viewClosed)
            {
                return;
            }

            _viewClosed = true;

            Log.Debug($"{this}: Close view: Dispose messenger, disconnect view manager");
            // Unregistering first stops further messages, including side panel and logout
            // messages, from reaching this view while it closes.
            _ioc.ApplicationMessenger.Unregister(this);

            // _viewInformation is null when Initialise never received a response from
            // CreateViewUow, so there is no view to report.
            if (_viewInformation != null)
            {
                await _ioc.ViewManager.ViewClosed(_viewInformation.ViewId);
            }

            Log.Debug($"{this}: Disconnect notification manager");
            // Only the CloseViewUow call below is wrapped in try/catch. An exception from the
            // calls above leaves CloseView before the later steps.
            await _ioc.NotificationManager.Disconnect(_input.CancellationToken);

            // Ignore any errors. The explorer will close whatever happens
            try
            {
                if (_viewInformation != null)
                {
                    await _ioc.CloseViewUow(new CloseViewUowInput(_viewInformation.ViewId, _input.Connection, _combinedTokenSource.Token)).Run();
                }
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: Failed to close view");
                Log.Error(e.ToString());
            }

            Log.Debug($"{this}: Dispose child resources");
            // Disposal runs on the dispatcher at Send priority. Each of the explorer and the five
            // ribbon tabs is disposed only if it implements IDisposable.
            await _dispatcherProvider.Dispatcher.InvokeAsync(() =>
            {
                (Explorer as IDisposable)?.Dispose();
                (_searchTab as IDisposable)?.Dispose();
                (_homeTab as IDisposable)?.Dispose();
                (_referenceTab as IDisposable)?.Dispose();
                (_toolsTab as IDisposable)?.Dispose();
                (_viewTab as IDisposable)?.Dispose();
            }, System.Windows.Threading.DispatcherPriority.Send, _combinedTokenSource.Token);
        }
    }
}
