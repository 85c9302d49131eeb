/*
 * Keeps a side panel's list of document histories in step with what the user picks in one explorer
 * view. It listens on the application messenger under the view's id. Navigating to a root,
 * instance or folder node empties the list, and a change of row selection reloads it for the
 * selected documents. Each reload runs one history query per document at the same time, waits for
 * all of them, then rebuilds Documents on the dispatcher. Initialise does the first load from the
 * items passed in, and Dispose drops the messenger registrations.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Carries what a HistoryViewModel needs: the view whose messages it follows, the starting
    /// selection, the connection for the history queries and a token that cancels the queries and
    /// the dispatcher work.
    /// </summary>
    public class HistoryViewModelInput
    {
        public HistoryViewModelInput(
            Guid viewId,
            System.Collections.Generic.IList<TaskItem> selectedItems,
            IClusterModel connection,
            System.Threading.CancellationToken cancellationToken)
        {
            // An empty Guid is refused because the view id is the token both messenger
            // registrations are made under.
            if (viewId == System.Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            SelectedItems = selectedItems ?? throw new System.ArgumentNullException(nameof(selectedItems));
            Connection = connection ?? throw new System.ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }

        public Guid ViewId { get; }

        public System.Collections.Generic.IList<TaskItem> SelectedItems { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

    }

    [IocType]
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class HistoryViewModel : AbstractViewModel, IHistoryViewModel
    {
        private readonly IHistoryViewModelAggregateService _ioc;
        private readonly HistoryViewModelInput _input;

        /// <summary>
        /// Holds the items of the latest reload; UpdateHistories replaces it each time and never
        /// sets it to null.
        /// </summary>
        private System.Collections.Generic.IList<TaskItem> _selectedItems;

        //ctor
        public HistoryViewModel(IHistoryViewModelAggregateService ioc, HistoryViewModelInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));

            _selectedItems = _input.SelectedItems;

            // Set up messaging listeners
            _ioc.ApplicationMessenger.Register<NodeNavigatedMessage>(
                recipient: this,
                token: input.ViewId,
                receiveDerivedMessagesToo: true,
                action: async n =>
                {
                    // Navigating to any other kind of node leaves the list as it is.
                    if ((n.Node is IRootNode) ||
                        (n.Node is IInstanceNode) ||
                        (n.Node is IFolderNode))
                    {
                        // UpdateHistories turns null into an empty list, so this call clears
                        // Documents.
                        await UpdateHistories(null);
                    }
                });

            _ioc.ApplicationMessenger.Register<RowSelectionChangedMessage>(
                recipient: this,
                token: input.ViewId,
                receiveDerivedMessagesToo: true,
                action: async n =>
                {
                    // When RowItems is null this gives null, which clears the list. Rows that are
                    // not documents are dropped, so a selection with no documents also clears it.
                    var taskItems = n.RowItems?.GetTaskItems().Where(i => i.ObjectType == ObjectType.Document).ToList();
                    await UpdateHistories(taskItems);
                });
        }

        /// <summary>
        /// Wraps the first load in its own busy operation, around the one that UpdateHistories
        /// starts.
        /// </summary>
        public async Task Initialise()
        {
            // ReSharper disable once MethodHasAsyncOverload
            OperationStarted();
            try
            {
                // Only documents have a history, as in the selection handler
                await UpdateHistories(this._selectedItems.Where(i => i.ObjectType == ObjectType.Document).ToList());
            }
            finally
            {
                // ReSharper disable once MethodHasAsyncOverload
                OperationEnded();
            }
        }

        private async Task UpdateHistories(System.Collections.Generic.IList<TaskItem> items)
        {
            _selectedItems = items ?? new System.Collections.Generic.List<TaskItem>();

            // ReSharper disable once MethodHasAsyncOverload
            OperationStarted();
            try
            {
                if (_selectedItems.Any())
                {
                    // Select is lazy, so the queries start when WhenAll enumerates it; they all
                    // run together, and each result stays paired with the item it came from.
                    var tasks = _selectedItems.Select(async i =>
                    {
                        var res = await _ioc
                            .GetDocumentHistoryUow
                            .Invoke(new GetDocumentHistoryUowInput(i.InstanceId, i.ChildId, _input.Connection, _input.CancellationToken))
                            .Run();

                        return (Task: i, Response: res);
                    });

                    // WhenAll keeps the order of the items, so Documents follows the selection
                    // order. If any query throws, the exception surfaces here before the list is
                    // touched, and Documents keeps its old content.
                    var results = await System.Threading.Tasks.Task.WhenAll(tasks);

                    // Documents is bound to the UI, so it is cleared and refilled in a single
                    // dispatcher call.
                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        Documents.Clear();

                        foreach (var r in results)
                        {
                            var documentViewModel = _ioc.CreateDocumentHistoryViewModel.Invoke(new DocumentHistoryViewModelInput(r.Task.ChildId, r.Task.ChildName, r.Response.Versions));
                            // Only the first version of each document starts expanded, and a
                            // document with no versions is still added.
                            var ver = documentViewModel.Versions.FirstOrDefault();
                            if (ver != null)
                            {
                                ver.IsExpanded = true;
                            }

                            Documents.Add(documentViewModel);
                        }
                    }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
                }
                else
                {
                    await _dispatcherProvider.InvokeAsync(() => Documents.Clear(), System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
                }
            }
            finally
            {
                // ReSharper disable once MethodHasAsyncOverload
                OperationEnded();
            }
        }

        public SidePanelOwnership Ownership => SidePanelOwnership.SidePanel;

        /// <summary>
        /// Each read creates a new identifier object.
        /// </summary>
        public ISidePanelIdentifier PanelIdentifier => new HistorySidePanelIdentifier();

        // Properties and fields

        public ObservableCollection<IDocumentHistoryViewModel> Documents { get; } = new ObservableCollection<IDocumentHistoryViewModel>();

        // IDisposable

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unregistering removes both handlers set up in the constructor, so later messages for
        /// this view no longer reach this instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }
    }
}
