/*
 * Drives one explorer view. CreateView builds the navigation, grid, path and side-panel view
 * models on the dispatcher, initialises navigation and then path, subscribes to messenger traffic
 * scoped by the view id, and sends the starting path. Until CreateView has run, those child
 * properties and the navigation history are null. Every settable property raises a change
 * notification so bindings refresh, and both the panel-size command and CreateView bracket their
 * work with OperationStarted and OperationEnded. Dispose unregisters the messenger handlers before
 * disposing the side panel, navigation and path.
 */
using System;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop.ExplorerControl
{
    using ICommand = System.Windows.Input.ICommand;
    [IocType]
    public class ExplorerViewModel : AbstractViewModel, IExplorerViewModel
    {
        /// <summary>
        /// Supplies the child view-model factories, the panel-size unit of work and the application
        /// messenger used for every subscription.
        /// </summary>
        private readonly IExplorerViewModelAggregateService _ioc;
        /// <summary>
        /// Carries the connection, cancellation token and context-menu provider that are handed on
        /// to each child view model and to the panel-size unit of work.
        /// </summary>
        private readonly ExplorerViewModelInput _input;
        /// <summary>
        /// Set first in CreateView; it is both the id given to each child input and the token
        /// passed to every messenger Register and Send call.
        /// </summary>
        private Guid _viewId;
        private INavigationHistoryViewModel _navigationHistory;
        private INavigationViewModel _navigation;
        private IGridViewModel _grid;
        private IPathViewModel _path;
        private ISidePanelViewModel _sidePanel;
        private IDisplayFullscreenViewModel _fullscreenContent;
        /// <summary>
        /// Moved one step at a time by the focus message handler, which keeps it between 0 and
        /// Grid.RowCount - 1; the public setter itself accepts any value.
        /// </summary>
        private int _selectedGridItemIndex;
        /// <summary>
        /// The three column widths are loaded from the view state inside the dispatcher call in
        /// CreateView.
        /// </summary>
        private int _leftColumnDesiredWidth;
        private int _middleColumnDesiredWidth;
        private int _rightColumnDesiredWidth;

        /// <summary>
        /// Re-read from Navigation after it is initialised, and again whenever the search-criteria
        /// panel is shown or hidden.
        /// </summary>
        public INavigationHistoryViewModel NavigationHistory
        {
            get => _navigationHistory;
            private set
            {
                _navigationHistory = value;
                OnPropertyChanged(nameof (NavigationHistory));
            }
        } 

        public INavigationViewModel Navigation
        {
            get => _navigation;
            private set
            {
                _navigation = value;
                OnPropertyChanged(nameof(Navigation));
            }
        }
        
        public IGridViewModel Grid
        {
            get => _grid;
            private set
            {
                _grid = value;
                OnPropertyChanged(nameof(Grid));
            }
        }
        public IPathViewModel Path
        {
            get => _path;
            private set
            {
                _path = value;
                OnPropertyChanged(nameof(Path));
            }
        }

        public int SelectedGridItemIndex
        {
            get => _selectedGridItemIndex;
            set
            {
                _selectedGridItemIndex = value;
                OnPropertyChanged(nameof(SelectedGridItemIndex));
            }
        }
        public ISidePanelViewModel SidePanel
        {
            get => _sidePanel;
            set
            {
                _sidePanel = value;
                OnPropertyChanged(nameof(SidePanel));
            }
        }

        /// <summary>
        /// Set from an OpenFullscreenMessage and cleared to null by a CloseFullscreenMessage.
        /// </summary>
        public IDisplayFullscreenViewModel FullscreenContent
        {
            get => _fullscreenContent;
            set
            {
                _fullscreenContent = value;
                OnPropertyChanged(nameof(FullscreenContent));
            }
        }

        public int LeftColumnDesiredWidth
        {
            get => _leftColumnDesiredWidth;
            set
            {
                _leftColumnDesiredWidth = value;
                OnPropertyChanged(nameof(LeftColumnDesiredWidth));
            }
        }

        public int MiddleColumnDesiredWidth
        {
            get => _middleColumnDesiredWidth;
            set
            {
                _middleColumnDesiredWidth = value;
                OnPropertyChanged(nameof(MiddleColumnDesiredWidth));
            }
        }

        public int RightColumnDesiredWidth
        {
            get => _rightColumnDesiredWidth;
            set
            {
                _rightColumnDesiredWidth = value;
                OnPropertyChanged(nameof(RightColumnDesiredWidth));
            }
        }

        public ICommand PanelSizeChangedCommand { get; }

        internal ExplorerViewModel(IExplorerViewModelAggregateService ioc, ExplorerViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));

            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The parameter must be a boxed (int, int) tuple; anything else makes the cast throw
            // before OperationStarted is called.
            PanelSizeChangedCommand = new RelayCommand(async o =>
            {
                // For example, a tuple of (250, 600) sends a left width of 250 and a middle width
                // of 600; no right width is passed.
                var (left, middle) = ((int, int)) o;

                OperationStarted();

                // The finally makes OperationEnded run even when the unit of work throws or is
                // cancelled.
                try
                {
                    await _ioc.PanelSizeChangedUow(new PanelSizeChangedUowInput(left, middle, _input.Connection, _input.CancellationToken)).Run();
                }
                finally
                {
                    OperationEnded();
                }
            }, o =>
            {
                return !IsBusy;
            });
        }

        /// <summary>
        /// Must finish before the child properties are used; a null response throws before any
        /// state changes.
        /// </summary>
        public async Task CreateView(CreateViewResponse viewInformation)
        {
            if (viewInformation == null)
            {
                throw new ArgumentNullException(nameof(viewInformation));
            }

            _viewId = viewInformation.ViewId;

            OperationStarted();

            try
            {

                // The widths and child view models are assigned on the dispatcher, so the change
                // notifications they raise happen there. The awaited call completes before
                // Navigation is initialised.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    LeftColumnDesiredWidth = viewInformation.ViewState.Explorer.LeftPanel.DesiredWidth;
                    MiddleColumnDesiredWidth = viewInformation.ViewState.Explorer.MiddlePanel.DesiredWidth;
                    RightColumnDesiredWidth = viewInformation.ViewState.Explorer.RightPanel.DesiredWidth;

                    Navigation = _ioc.CreateNavigationViewModel(new NavigationViewModelInput(_input.ContextMenuProvider, _viewId, _input.Connection, _input.CancellationToken));
                    Grid = _ioc.CreateGridViewModel(new GridViewModelInput(_input.ContextMenuProvider, _viewId, _input.Connection, _input.CancellationToken));
                    Path = _ioc.CreatePathViewModel(new PathViewModelInput(_viewId, _input.Connection, _input.CancellationToken));
                    SidePanel = _ioc.CreateSidePanelViewModel(new SidePanelViewModelInput(_viewId, _input.Connection, _input.CancellationToken));
                }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);


                // Init Navigation early, before it receives messages.
                await Navigation.Initialise();

                // Path is initialised only after Navigation, and NavigationHistory is read after
                // both.
                await Path.Initalise();

                NavigationHistory = Navigation.GetHistory();
                
                // With Grid.RowCount 5 and index 4, Next leaves the index at 4; with index 0,
                // Previous leaves it at 0; an empty grid ignores the message.
                _ioc.ApplicationMessenger.Register<GridItemFocusChangeMessage>(this, _viewId, true,
                    n =>
                    {
                        if (Grid.RowCount < 1)
                            return;

                        if (n.Direction == GridItemFocusDirection.Next)
                        {
                            if (SelectedGridItemIndex < Grid.RowCount - 1)
                            {
                                SelectedGridItemIndex++;
                            }
                        }
                        else if (n.Direction == GridItemFocusDirection.Previous)
                        {
                            if (SelectedGridItemIndex > 0)
                            {
                                SelectedGridItemIndex--;
                            }
                        }
                    }, true);

                _ioc.ApplicationMessenger.Register<OpenFullscreenMessage>(this, _viewId, true,
                    n => FullscreenContent = n.FullscreenContent, true);

                _ioc.ApplicationMessenger.Register<CloseFullscreenMessage>(this, _viewId, true,
                    n => FullscreenContent = null, true);

                // Sent only after Navigation is initialised and the focus and fullscreen handlers
                // are registered; the search-panel handlers below are registered after it.
                _ioc.ApplicationMessenger.Send(new GotoPathMessage(viewInformation.NavigationState.Tree, viewInformation.ContainerState, viewInformation.Statistics, viewInformation.CurrentPathState), _viewId);


                // Showing and hiding the search-criteria panel both refresh NavigationHistory from
                // Navigation.
                _ioc.ApplicationMessenger.Register<ShowSearchCriteriaPanelMessage>(this, _viewId, true,
                    n=>
                    {
                        NavigationHistory = Navigation.GetHistory();
                    }, true);

                _ioc.ApplicationMessenger.Register<HideSearchCriteriaPanelMessage>(this, _viewId, true,
                    n=>
                    {
                        NavigationHistory = Navigation.GetHistory();
                    }, true);
            }
            finally
            {
                OperationEnded();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are unregistered before the children they use are disposed. Each
                // explicit IDisposable cast throws if a child does not implement IDisposable,
                // while ?. skips a null child.
                _ioc.ApplicationMessenger.Unregister(this);
                ((IDisposable)SidePanel)?.Dispose();
                ((IDisposable)Navigation)?.Dispose();
                ((IDisposable)Path)?.Dispose();
            }
        }
    }
}
