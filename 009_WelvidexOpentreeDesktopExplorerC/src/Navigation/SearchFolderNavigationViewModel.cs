/*
 * Builds the search-folder tree and keeps a back and forward history of search criteria.
 * Initialise first loads the folders and searches and links them into nodes on the dispatcher,
 * then registers history handlers scoped to the view id. Each new criteria entry drops any forward
 * entries and is appended. GoBack and GoForward move a pointer through that list and resend the
 * entry they land on, hiding the criteria panel clears it, and Dispose unregisters the handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;

using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    using System.Linq;
    using System.Threading;

    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu;

    internal class SearchFolderNavigationViewModelInput
    {
        public IContextMenuProvider ContextMenuProvider { get; }
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public SearchFolderNavigationViewModelInput(IContextMenuProvider contextMenuProvider, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id is rejected with ArgumentNullException, because messages are
            // registered and sent per view id.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ContextMenuProvider = contextMenuProvider ?? throw new ArgumentNullException(nameof(contextMenuProvider));
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class SearchFolderNavigationViewModel : AbstractViewModel, ISearchNavigationHistoryViewModel, ISearchFolderNavigationViewModel
    {
        private readonly ISearchFolderNavigationViewModelAggregateService _ioc;
        private readonly SearchFolderNavigationViewModelInput _input;
        private ITreeNodeViewModel _selectedItem;
        /// <summary>
        /// Counts the history entries up to and including the current one, so the current entry
        /// sits at index _pointer - 1 and 0 means there is none; with history A, B, C and C shown
        /// it is 3.
        /// </summary>
        private int _pointer;

        public ObservableCollection<ITreeNodeViewModel> Children { get; } = new ObservableCollection<ITreeNodeViewModel>();

        private IList<RunSearchCriteriaHistoryMessage> SearchCriteriaHistory { get; } = new ObservableCollection<RunSearchCriteriaHistoryMessage>();

        public SearchFolderNavigationViewModel(ISearchFolderNavigationViewModelAggregateService ioc, SearchFolderNavigationViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Back is allowed only when an earlier entry exists: from 3 in A, B, C it moves to 2
            // and resends B. Both moves are disabled while an operation runs.
            GoBack = new RelayCommand(async o => await CriteriaMoveBackToForwardLast(), o => !IsBusy && _pointer > 1);
            // Forward is allowed while entries remain past the pointer: from 2 with three entries
            // it moves to 3 and resends C.
            GoForward = new RelayCommand(async o => await CriteriaMoveForwardToBackLast(), o => !IsBusy && SearchCriteriaHistory.Count > _pointer);
            // Going to the parent is never enabled here and does nothing.
            GoToParent = new RelayCommand(o => { }, o => false);
        }

        public async Task Initialise()
        {
            // Populate is awaited before the history handlers exist, so criteria messages sent
            // during the load are not recorded.
            await STATask.Run(async () =>
            {
                await Populate();
            });

            InitialiseHistory();
        }

        private async Task Populate()
        {
            OperationStarted();
            try
            {
                // One request returns folders, system searches and user searches together, and all
                // linking waits until it completes.
                var getSearchFoldersResponse = await _ioc.GetSearchFoldersUow(new GetSearchFoldersUowInput(_input.Connection, _input.CancellationToken)).Run();

                // Pairs each folder's parent id with a new node; the tree is wired up by matching
                // these parent ids to node ids.
                var index = getSearchFoldersResponse.SearchFolders.Select(i => (i.ParentId, new SearchFolderNode(new SearchFolderNodeInput(i.Id, i.Name)))).ToList();

                // Linking runs on the dispatcher because Children is bound. Each lookup scans the
                // whole index, so the work grows with the square of the folder count.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    foreach (var searchFolderNode in index)
                    {
                        // Takes the folder whose id equals this folder's parent id;
                        // when that is the folder itself it is left unattached.
                        var folderNode = index.Where(i => searchFolderNode.ParentId == i.Item2.Id).Select(i => i.Item2).FirstOrDefault();

                        // A folder whose parent id matches no folder keeps a null ParentNode and
                        // becomes a root below.
                        if (folderNode == null || searchFolderNode.Item2.Id == folderNode.Id)
                        {
                            continue;
                        }

                        searchFolderNode.Item2.ParentNode = folderNode;
                        folderNode.Children.Add(searchFolderNode.Item2);
                    }

                    foreach (var item in getSearchFoldersResponse.SystemSearches)
                    {
                        // Searches attach to the folder whose id equals the search's
                        // folder id; searches with no match are dropped.
                        var folderNode = index.Where(i => item.SearchFolderId == i.Item2.Id).Select(i => i.Item2).FirstOrDefault();

                        if (folderNode == null)
                        {
                            continue;
                        }

                        var node = new SearchItemNode(new SearchItemNodeInput(item.Id, item.Alias));
                        node.ParentNode = folderNode;
                        folderNode.Children.Add(node);
                    }

                    // User searches attach just as system searches do, so a folder's Children
                    // lists its subfolders, then system searches, then user searches, each in
                    // response order.
                    foreach (var item in getSearchFoldersResponse.UserSearches)
                    {
                        var folderNode = index.Where(i => item.SearchFolderId == i.Item2.Id).Select(i => i.Item2).FirstOrDefault();

                        if (folderNode == null)
                        {
                            continue;
                        }

                        var node = new SearchItemNode(new SearchItemNodeInput(item.Id, item.Alias));
                        node.ParentNode = folderNode;
                        folderNode.Children.Add(node);
                    }

                    // Only folders can be roots: any folder left without a ParentNode is shown at
                    // the top level, in response order.
                    foreach (var rootSearchFolderNode in index.Where(i => i.Item2.ParentNode == null).Select(i => i.Item2))
                    {
                        Children.Add(rootSearchFolderNode);
                    }
                }, DispatcherPriority.Normal, _input.CancellationToken);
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
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }

        public ITreeNodeViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (SelectedItem == value)
                {
                    return;
                }
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public ICommand GoBack { get; }
        public ICommand GoForward { get; }
        public ICommand GoToParent { get; }

        private void InitialiseHistory()
        {
            // Hiding the criteria panel discards all history and resets the pointer to 0, which
            // disables both Back and Forward.
            _ioc.ApplicationMessenger.Register<HideSearchCriteriaPanelMessage>(this, _input.ViewId, true, async n =>
            {
                OperationStarted();
                try
                {
                    await _dispatcherProvider.InvokeAsync(() => SearchCriteriaHistory.Clear(), DispatcherPriority.Normal, _input.CancellationToken);
                    _pointer = 0;
                }
                finally
                {
                    OperationEnded();
                }
            });

            _ioc.ApplicationMessenger.Register<AddSearchCriteriaHistoryMessage>(this, _input.ViewId, true, async n =>
            {
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    // A new entry after going back first drops everything past the pointer: with
                    // A, B, C and pointer 2, C is removed and D is appended, giving A, B, D.
                    while (SearchCriteriaHistory.Count > _pointer)
                    {
                        SearchCriteriaHistory.RemoveAt(_pointer);
                    }

                    SearchCriteriaHistory.Add(new RunSearchCriteriaHistoryMessage(n.CriteriaDtoString));
                }, DispatcherPriority.Normal, _input.CancellationToken);

                // The pointer then lands on the new last entry, 3 in that example.
                _pointer = SearchCriteriaHistory.Count;
            });
        }

        private async Task CriteriaMoveForwardToBackLast()
        {
            await _dispatcherProvider.InvokeAsync(() =>
            {
                // The pointer moves before the send, so the entry sent is the new current one at
                // index _pointer - 1.
                _pointer++;
                _ioc.ApplicationMessenger.Send(SearchCriteriaHistory[_pointer - 1], _input.ViewId);
            }, DispatcherPriority.Normal, _input.CancellationToken);
        }

        private async Task CriteriaMoveBackToForwardLast()
        {
            await _dispatcherProvider.InvokeAsync(() =>
            {
                // Stepping back from 3 sends index 1, and the GoBack guard of _pointer > 1 keeps
                // the index at 0 or above.
                _pointer--;
                _ioc.ApplicationMessenger.Send(SearchCriteriaHistory[_pointer - 1], _input.ViewId);
            }, DispatcherPriority.Normal, _input.CancellationToken);
        }
    }
}
