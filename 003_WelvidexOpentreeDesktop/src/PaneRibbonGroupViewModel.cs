/*
 * Runs the ribbon buttons that show the task, preview, detail and history panes in one view's side
 * panel. Every messenger send and registration is keyed by the input's ViewId, so only messages
 * for this view arrive here. Initialise must run first: it builds the single task pane that is
 * reused and may open the pane named by RightPanelIdentifier. Preview, detail and history view
 * models are rebuilt from the current grid selection each time they open. Grid selection and side
 * panel start, cancel and complete messages update the toggled flags that the buttons bind to.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Carries the per-view values handed to the pane group. The constructor refuses only
    /// Guid.Empty, and stores the panel identifier, connection and token as given, even when null.
    /// </summary>
    internal class PaneRibbonGroupViewModelInput
    {
        public ISidePanelIdentifier RightPanelIdentifier { get; }
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public PaneRibbonGroupViewModelInput(ISidePanelIdentifier rightPanelIdentifier, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // ViewId is the messenger token for all of the group's traffic, so an empty id is
            // rejected here with ArgumentNullException.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            RightPanelIdentifier = rightPanelIdentifier;
            ViewId = viewId;
            Connection = connection;
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class PaneRibbonGroupViewModel : AbstractViewModel, IPaneRibbonGroupViewModel
    {
        private readonly IPaneRibbonGroupViewModelAggregateService _ioc;
        private readonly PaneRibbonGroupViewModelInput _input;

        /// <summary>
        /// Each open of a preview, detail or history pane replaces its field with a new instance
        /// built from the selection at that moment.
        /// </summary>
        private IDocumentPreviewViewModel _documentPreview;
        private IDocumentDetailViewModel _documentDetail;
        private IHistoryViewModel _historyView;
        /// <summary>
        /// The Open methods set exactly one of the four flags to true and the rest to false, so at
        /// most one pane button shows as pressed after an open.
        /// </summary>
        private bool _detailPaneToggled, _previewPaneToggled, _taskPaneToggled, _historyPaneToggled;
        private (long opentreeModelId, long instanceId, ObjectType objectType, string name) _currentNode;
        private ITasksViewModel _taskPane;

        /// <summary>
        /// Holds the latest grid selection. Navigation sets it to null, and the Open methods turn
        /// null into an empty item list.
        /// </summary>
        private IList<IRowItemViewModel> _selectedItems = new List<IRowItemViewModel>();
        private bool _isEnabled = true;

        /// <summary>
        /// Builds a new header instance on every read.
        /// </summary>
        public IRibbonGroupHeaderViewModel Header => new PaneRibbonGroupHeaderViewModel();

        public bool Enabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged("Enabled");
            }
        }

        public bool PreviewPaneToggled
        {
            get => _previewPaneToggled;
            private set
            {
                _previewPaneToggled = value;
                OnPropertyChanged(nameof(PreviewPaneToggled));
            }
        }

        public bool DetailPaneToggled
        {
            get => _detailPaneToggled;
            private set
            {
                _detailPaneToggled = value;
                OnPropertyChanged(nameof(DetailPaneToggled));
            }
        }

        public bool TaskPaneToggled
        {
            get => _taskPaneToggled;
            private set
            {
                _taskPaneToggled = value;
                OnPropertyChanged(nameof(TaskPaneToggled));
            }
        }

        public bool HistoryPaneToggled
        {
            get => _historyPaneToggled;
            private set
            {
                _historyPaneToggled = value;
                OnPropertyChanged(nameof(HistoryPaneToggled));
            }
        }



        public ICommand DetailPane { get; }

        public ICommand PreviewPane { get; }

        public ICommand TaskPane { get; }
        public ICommand HistoryPane { get; }

        public PaneRibbonGroupViewModel(IPaneRibbonGroupViewModelAggregateService ioc, PaneRibbonGroupViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Each pane command is a toggle. If its pane is showing, the command sends
            // SidePanelTaskCloseMessage for this view and clears its own flag. Otherwise it opens
            // the pane. CanExecute is false while IsBusy, so a click during an open is refused.
            DetailPane = new RelayCommand(async o =>
            {
                if (DetailPaneToggled)
                {
                    _ioc.ApplicationMessenger.Send(new SidePanelTaskCloseMessage(), _input.ViewId);
                    DetailPaneToggled = false;
                }
                else
                {
                    await OpenDetailsPane();
                }
            }, o => !IsBusy);

            PreviewPane = new RelayCommand(async o =>
            {
                if (PreviewPaneToggled)
                {
                    _ioc.ApplicationMessenger.Send(new SidePanelTaskCloseMessage(), _input.ViewId);
                    PreviewPaneToggled = false;
                }
                else
                {
                    await OpenPreviewPane();
                }
            }, o => !IsBusy);

            // Synchronous, because the task pane already exists from Initialise and opening it
            // only sends a message.
            TaskPane = new RelayCommand(o =>
            {
                if (TaskPaneToggled)
                {
                    _ioc.ApplicationMessenger.Send(new SidePanelTaskCloseMessage(), _input.ViewId);
                    TaskPaneToggled = false;
                }
                else
                {
                    OpenTasksPane();
                }
            }, o => !IsBusy);

            HistoryPane = new RelayCommand(async o =>
            {
                if (HistoryPaneToggled)
                {
                    _ioc.ApplicationMessenger.Send(new SidePanelTaskCloseMessage(), _input.ViewId);
                    HistoryPaneToggled = false;
                }
                else
                {
                    await OpenHistoryPane();
                }
            }, o => !IsBusy);

            // Navigation drops the old selection, because those rows belonged to the previous
            // node. For an instance node, both ids in the tuple are the instance's own Id, a root
            // node resets the tuple to default, and any other node kind leaves it unchanged.
            _ioc.ApplicationMessenger.Register<NodeNavigatedMessage>(this, input.ViewId, true, (n) => {
                _selectedItems = null;
                if (n.Node is IRootNode)
                {
                    _currentNode = default;
                }
                else if (n.Node is IInstanceNode instance)
                {
                    _currentNode = (instance.Id, instance.Id, Application.ObjectType.Instance, n.Node.Name);
                }
                else if (n.Node is IFolderNode folder)
                {
                    _currentNode = (folder.InstanceId, folder.Id, Application.ObjectType.Folder, n.Node.Name);
                }
                else if (n.Node is ISetNode set)
                {
                    _currentNode = (set.InstanceId, set.Id, Application.ObjectType.Set, n.Node.Name);
                }
            });

            // Opens the task pane for a new user task unless it is already showing, so repeated
            // messages send no second start message.
            _ioc.ApplicationMessenger.Register<StartNewUserTaskMessage>(this, _input.ViewId, true, (n) => {
                if (!TaskPaneToggled)
                {
                    OpenTasksPane();
                }
            }, true);

            // Keeps the list reference from the message as it is. The Open methods read it later.
            _ioc.ApplicationMessenger.Register<RowSelectionChangedMessage>(this, input.ViewId, true, (n) => {
                _selectedItems = n.RowItems;
            });

            // Mirrors any side panel start for this view, whatever sent it, by the task's type.
            // For example, a task view model gives TaskPaneToggled true and the preview and detail
            // flags false.
            _ioc.ApplicationMessenger.Register<SidePanelTaskStartMessage>(this, input.ViewId, true,
                (n) =>
                {
                    TaskPaneToggled = n.Task is ITasksViewModel;
                    PreviewPaneToggled = n.Task is IDocumentPreviewViewModel;
                    DetailPaneToggled = n.Task is IDocumentDetailViewModel;
                });

            // Cancelling or completing the side panel task clears the task, preview and detail
            // flags.
            _ioc.ApplicationMessenger.Register<SidePanelTaskCancelledMessage>(this, input.ViewId, true,
                (n) =>
                {
                    TaskPaneToggled = false;
                    PreviewPaneToggled = false;
                    DetailPaneToggled = false;
                });

            _ioc.ApplicationMessenger.Register<SidePanelTaskCompleteMessage>(this, input.ViewId, true,
                (n) =>
                {
                    TaskPaneToggled = false;
                    PreviewPaneToggled = false;
                    DetailPaneToggled = false;
                });
        }

        /// <summary>
        /// Creates and initialises the shared task pane, then opens whichever pane
        /// RightPanelIdentifier names. Any other identifier type, or null, opens none.
        /// OperationEnded runs in finally, even when creation fails or the token is cancelled.
        /// </summary>
        public async Task Initialise()
        {
            OperationStarted();
            try
            {
                // The task view model is created through the dispatcher at Normal priority, with
                // the input's cancellation token.
                _taskPane = await _dispatcherProvider.InvokeAsync(() =>
                    _ioc.CreateTasksViewModel(new TasksViewModelInput(_input.ViewId, _input.Connection, _input.CancellationToken)),
                    System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
                await _taskPane.Initialise();

                if (_input.RightPanelIdentifier is TaskSidePanelIdentifier)
                {
                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        OpenTasksPane();
                    }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
                }
                else if (_input.RightPanelIdentifier is PreviewSidePanelIdentifier)
                {
                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        return OpenPreviewPane();
                    }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
                }
                else if (_input.RightPanelIdentifier is DetailsSidePanelIdentifier)
                {
                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        return OpenDetailsPane();
                    }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
                }
                else if (_input.RightPanelIdentifier is HistorySidePanelIdentifier)
                {
                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        return OpenHistoryPane();
                    }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Reuses _taskPane from Initialise, so calling it before Initialise sends a start message
        /// carrying null.
        /// </summary>
        private void OpenTasksPane()
        {
            _ioc.ApplicationMessenger.Send(new SidePanelTaskStartMessage(_taskPane), _input.ViewId);

            TaskPaneToggled = true;
            PreviewPaneToggled = false;
            DetailPaneToggled = false;
            HistoryPaneToggled = false;
        }

        /// <summary>
        /// Builds a history view model for the selected items on the dispatcher, hands it to the
        /// side panel, then awaits its Initialise.
        /// </summary>
        private async Task OpenHistoryPane()
        {
            OperationStarted();
            try
            {
                // GetTaskItems converts the selected rows. A null selection gives an empty list,
                // so the pane opens with no items.
                var selectedItems = _selectedItems?.GetTaskItems().ToList() ?? new List<TaskItem>();

                _historyView = await _dispatcherProvider.InvokeAsync(() =>
                       _ioc.CreateHistoryViewModel(new HistoryViewModelInput(_input.ViewId, selectedItems, _input.Connection, _input.CancellationToken)),
                       System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);

                // The side panel receives the view model before its Initialise has run.
                _ioc.ApplicationMessenger.Send(new SidePanelTaskStartMessage(_historyView), _input.ViewId);

                await _historyView.Initialise();

                // The flags change only after Initialise returns. If it throws, they keep their
                // earlier values, and finally still calls OperationEnded.
                TaskPaneToggled = false;
                PreviewPaneToggled = false;
                DetailPaneToggled = false;
                HistoryPaneToggled = true;
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Follows the same steps as OpenHistoryPane, but builds a document preview view model and
        /// marks PreviewPaneToggled.
        /// </summary>
        private async Task OpenPreviewPane()
        {
            OperationStarted();
            try
            {
                var selectedItems = _selectedItems?.GetTaskItems().ToList() ?? new List<TaskItem>();

                _documentPreview = await _dispatcherProvider.InvokeAsync(() =>
                       _ioc.CreateDocumentPreviewViewModel(new DocumentPreviewViewModelInput(selectedItems, _input.ViewId, _input.Connection, _input.CancellationToken)),
                       System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);

                _ioc.ApplicationMessenger.Send(new SidePanelTaskStartMessage(_documentPreview), _input.ViewId);

                await _documentPreview.Initialise();

                TaskPaneToggled = false;
                PreviewPaneToggled = true;
                DetailPaneToggled = false;
                HistoryPaneToggled = false;
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Follows the same steps as OpenHistoryPane, but builds a document detail view model and
        /// marks DetailPaneToggled.
        /// </summary>
        private async Task OpenDetailsPane()
        {
            OperationStarted();
            try
            {
                var selectedItems = _selectedItems?.GetTaskItems().ToList() ?? new List<TaskItem>();

                _documentDetail = await _dispatcherProvider.InvokeAsync(() =>
                       _ioc.CreateDocumentDetailViewModel(new DocumentDetailViewModelInput(selectedItems, _input.ViewId, _input.Connection, _input.CancellationToken)),
                       System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);

                _ioc.ApplicationMessenger.Send(new SidePanelTaskStartMessage(_documentDetail), _input.ViewId);

                await _documentDetail.Initialise();

                TaskPaneToggled = false;
                PreviewPaneToggled = false;
                DetailPaneToggled = true;
                HistoryPaneToggled = false;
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

        /// <summary>
        /// Unregisters first, so no message handler runs against the child view models after they
        /// are disposed. The children are null-checked because each one exists only once it has
        /// been created.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _ioc.ApplicationMessenger.Unregister(this);

                _taskPane?.Dispose();
                _documentPreview?.Dispose();
                _documentDetail?.Dispose();
                _historyView?.Dispose();
            }
        }
    }
}
