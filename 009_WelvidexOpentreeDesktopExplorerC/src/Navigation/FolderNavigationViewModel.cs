/*
 * Keeps a navigation tree of root, instance, folder, set and favourite nodes for one view, filling
 * it lazily from server units of work and keeping it in step with messenger notifications.
 * Changing SelectedItem, whether from row navigation, a refresh, a favourite or the history
 * commands, runs SelectNodeImpl. That method asks the server for the path and broadcasts a
 * NodeNavigatedMessage, and the same message feeds the back and forward history lists. A node
 * whose children are not loaded yet holds a placeholder child, and expanding it swaps the
 * placeholder for the fetched children in name order. Nodes built from server data are also
 * recorded in the flat _index list, which the id lookups and the add, rename and remove
 * notifications search. The constructor wires up the history and tree notifications, Initialise
 * must then hook the selection handler and the view-scoped navigation messages, and Dispose
 * detaches both.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.WebApi;
using Serilog;
using Enumerable = System.Linq.Enumerable;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    /// <summary>
    /// One object serves as both the tree view model and the history view model, so the tree
    /// selection and the back and forward lists share SelectedItem and the busy state.
    /// </summary>
    [IocType]
    internal class FolderNavigationViewModel : AbstractViewModel, IFolderNavigationViewModel, IFolderNavigationHistoryViewModel, INavigationHistoryViewModel, IDisposable
    {
        /// <summary>
        /// Supplies the messenger, the node factories, the server units of work and the
        /// view-not-found handler; all node creation in this class goes through it.
        /// </summary>
        private readonly IFolderNavigationViewModelAggregateService _ioc;
        /// <summary>
        /// Holds the view id that scopes messages, the connection and cancellation token passed to
        /// each unit of work and dispatcher call, and the context menu provider.
        /// </summary>
        private readonly FolderNavigationViewModelInput _input;

        /// <summary>
        /// Flat lookup list of tree nodes. Populate and AddChildNode add to it, and the
        /// folder-removed handler takes whole subtrees out of it. Placeholder and favourite nodes
        /// are never added. FindById compares Id alone and returns the earliest entry with that Id.
        /// </summary>
        private readonly IList<ITreeNodeViewModel> _index = new List<ITreeNodeViewModel>();

        /// <summary>
        /// Until SetMode is called this holds the enum's default value. SelectNodeImpl reads it to
        /// decide whether a server navigation runs at all.
        /// </summary>
        private FolderNavigationMode _mode;
        private ITreeNodeViewModel _selectedItem;
        /// <summary>
        /// Built on the first Populate. Until then the favourite added and removed handlers return
        /// without doing anything.
        /// </summary>
        private ITreeNodeWithChildrenViewModel _favouritesRootNode;
        /// <summary>
        /// Kept in a field so that Dispose can unsubscribe the same delegate that Initialise
        /// attached.
        /// </summary>
        private PropertyChangedEventHandler _selectedNameChanged;

        public ITreeNodeViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Interface operands make this a reference comparison. Assigning the node that is
                // already selected raises no PropertyChanged, so the handler from Initialise does
                // not start a second SelectNodeImpl.
                if (SelectedItem == value)
                {
                    return;
                }

                _selectedItem = value;
                // Once Initialise has run, this notification is what starts the server navigation
                // for the new node.
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        private IContextMenu _contextMenu;

        public IContextMenu ContextMenu
        {
            get => _contextMenu;
            // Only ContextMenuOpenCommand replaces the menu, so a new menu is built each time a
            // popup opens.
            private set
            {
                if (ContextMenu == value)
                {
                    return;
                }

                _contextMenu = value;
                OnPropertyChanged(nameof(ContextMenu));
            }
        }

        public ICommand ContextMenuOpenCommand { get; }

        /// <summary>
        /// Top-level nodes bound to the tree: the favourites root, added on the first Populate,
        /// followed by each newly created path node.
        /// </summary>
        public ObservableCollection<ITreeNodeViewModel> Children { get; } = new ObservableCollection<ITreeNodeViewModel>();

        public FolderNavigationViewModel(IFolderNavigationViewModelAggregateService ioc, FolderNavigationViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Creates the history commands and the NodeNavigatedMessage subscription, so these are
            // in place even before Initialise is called.
            InitialiseHistory();

            // The parameter must be a PopupOpenArgs; anything else makes the cast throw. The
            // menu's close callback is wrapped so that args.Closed runs through the dispatcher.
            // The command is disabled while the view model is busy.
            ContextMenuOpenCommand = new RelayCommand(
                    o =>
                    {
                        var args = (PopupOpenArgs) o;
                        ContextMenu = _input.ContextMenuProvider.GetNavigationMenu(() => _dispatcherProvider.Invoke(() => args.Closed?.Invoke()),
                                args.DataContext);
                    },
                    o => !IsBusy);

            // A refresh reloads the current selection. Nothing is reloaded while no node is
            // selected.
            _ioc.ApplicationMessenger.Register<RefreshMessage>(
                    this,
                    async n =>
                    {
                        // The selection is copied to a local first, so a change made while this
                        // handler runs cannot swap the node between the null check and the call.
                        var selected = SelectedItem;
                        if (selected != null)
                        {
                            await SelectNodeImpl(selected);
                        }
                    });

            // Favourites added before the favourites root exists are not lost, because the first
            // Populate loads the full favourite list from the server.
            _ioc.ApplicationMessenger.Register<UserFavouriteAddedNotification>(
                    this,
                    async n =>
                    {
                        var favouriteRoot = _favouritesRootNode;
                        if (favouriteRoot == null)
                        {
                            return;
                        }

                        // A favourite matches only when both ObjectId and InstanceId agree, so the
                        // same object id under two instances gives two separate entries.
                        if (!favouriteRoot.Children.Any(f => f is FavouriteNode c &&
                                                             c.Id == n.Favourite.ObjectId &&
                                                             c.InstanceId == n.Favourite.InstanceId))
                        {
                            await _dispatcherProvider.InvokeAsync(
                                    () =>
                                    {
                                        // The node is created on the dispatcher because it is
                                        // added to a bound collection. The duplicate check above
                                        // runs before this call.
                                        var favourite = _ioc.CreateFavouriteNode(new FavouriteNodeInput(n.Favourite.InstanceId, n.Favourite.ObjectId));
                                        favourite.Name = n.Favourite.Name;
                                        favouriteRoot.Children.Add(favourite);
                                    },
                                    DispatcherPriority.Normal,
                                    _input.CancellationToken);
                        }
                    });

            _ioc.ApplicationMessenger.Register<UserFavouriteRemovedNotification>(
                    this,
                    async n =>
                    {
                        var favouriteRoot = _favouritesRootNode;
                        if (favouriteRoot == null)
                        {
                            return;
                        }

                        // The lookup and the removal run together on the dispatcher. When no
                        // favourite matches, the handler does nothing.
                        await _dispatcherProvider.InvokeAsync(
                                () =>
                                {
                                    var favourite = favouriteRoot.Children.FirstOrDefault(f => f is FavouriteNode c &&
                                                                                               c.Id == n.ObjectId &&
                                                                                               c.InstanceId == n.InstanceId);
                                    if (favourite != null)
                                    {
                                        favouriteRoot.Children.Remove(favourite);
                                    }
                                },
                                DispatcherPriority.Normal,
                                _input.CancellationToken);
                    });

            _ioc.ApplicationMessenger.Register<ViewFolderUpdatedNotification>(this,
                    true,
                    n =>
                    {
                        // Only folders already loaded into _index are renamed; notifications for
                        // folders that were never shown are ignored.
                        var folderNode = _index.OfType<IFolderNode>().FirstOrDefault(i => i.InstanceId == n.InstanceId && i.Id == n.FolderId);
                        if (folderNode != null)
                        {
                            // The first Name-column value becomes the new name. For example,
                            // sub-items holding a size column and a name column "Reports" rename
                            // the folder to "Reports". With no name column, the name stays as it
                            // is.
                            List<string> names = n.SubItems.Where(i => i.Column is NameColumnDefinition)
                                .Select(i => i.Value)
                                .ToList();
                            if (!names.Any())
                            {
                                return;
                            }

                            folderNode.Name = names.First();
                        }
                    });

            _ioc.ApplicationMessenger.Register<ViewFolderRemovedNotification>(
                    this,
                    true,
                    n =>
                    {
                        // A ParentId of -1 marks a folder that sits directly under an instance
                        // node, which is handled in the else branch below.
                        if (n.ParentId != -1)
                        {
                            var parentFolderNode = _index.OfType<IFolderNode>()
                                    .FirstOrDefault(i => i.InstanceId == n.InstanceId && i.Id == n.ParentId);
                            if (parentFolderNode == null)
                            {
                                return;
                            }

                            ITreeNodeViewModel folderNode = parentFolderNode.Children.FirstOrDefault(i => i.Id == n.FolderId);
                            if (folderNode == null)
                            {
                                return;
                            }

                            // The stack walk removes the folder and every loaded descendant from
                            // both the tree and _index, so later id lookups cannot find a deleted
                            // node. For example, folder A holding loaded child B: pop (parent, A)
                            // removes A and pushes (A, B); pop (A, B) then removes B. Placeholder
                            // children are popped too, and removing them from _index changes
                            // nothing.
                            var folderHierarchy = new Stack<(ITreeNodeWithChildrenViewModel Parent, ITreeNodeViewModel Node)>();
                            folderHierarchy.Push((Parent: parentFolderNode, Node: folderNode));

                            // This call is not awaited, so the handler returns before the removal
                            // has run on the dispatcher.
                            _dispatcherProvider.InvokeAsync(
                                    () =>
                                    {
                                        while (folderHierarchy.Any())
                                        {
                                            var (parent, node) = folderHierarchy.Pop();

                                            parent.Children.Remove(node);

                                            _index.Remove(node);

                                            if (node is ITreeNodeWithChildrenViewModel nodeWithChildren)
                                            {
                                                foreach (ITreeNodeViewModel child in nodeWithChildren.Children)
                                                {
                                                    folderHierarchy.Push((Parent: nodeWithChildren, Node: child));
                                                }
                                            }
                                        }
                                    },
                                    DispatcherPriority.Normal,
                                    _input.CancellationToken);
                        }
                        else
                        {
                            // The instance node is found by its Id alone, which here equals the
                            // notification's InstanceId.
                            var instanceNode = _index.OfType<IInstanceNode>().FirstOrDefault(i => i.Id == n.InstanceId);
                            if (instanceNode == null)
                            {
                                return;
                            }

                            ITreeNodeViewModel folderNode = instanceNode.Children.FirstOrDefault(i => i.Id == n.FolderId);
                            if (folderNode == null)
                            {
                                return;
                            }

                            // The same descendant walk as in the folder-parent branch, starting
                            // from the instance node.
                            var folderHierarchy = new Stack<(ITreeNodeWithChildrenViewModel Parent, ITreeNodeViewModel Node)>();
                            folderHierarchy.Push((Parent: instanceNode, Node: folderNode));

                            _dispatcherProvider.InvokeAsync(
                                    () =>
                                    {
                                        while (folderHierarchy.Any())
                                        {
                                            var (parent, node) = folderHierarchy.Pop();

                                            parent.Children.Remove(node);

                                            _index.Remove(node);

                                            if (node is ITreeNodeWithChildrenViewModel nodeWithChildren)
                                            {
                                                foreach (ITreeNodeViewModel child in nodeWithChildren.Children)
                                                {
                                                    folderHierarchy.Push((Parent: nodeWithChildren, Node: child));
                                                }
                                            }
                                        }
                                    },
                                    DispatcherPriority.Normal,
                                    _input.CancellationToken);
                        }
                    });

            _ioc.ApplicationMessenger.Register<ViewFolderAddedNotification>(
                    this,
                    true,
                    async n =>
                    {
                        // ParentId -1 selects the instance node as parent; any other value selects
                        // the loaded folder with that id in the same instance.
                        var parentNode = n.ParentId != -1
                                             ? (ITreeNodeWithChildrenViewModel) _index.OfType<IFolderNode>()
                                                     .FirstOrDefault(i => i.InstanceId == n.InstanceId && i.Id == n.ParentId)
                                             : (ITreeNodeWithChildrenViewModel) _index.OfType<IInstanceNode>()
                                                     .FirstOrDefault(i => i.Id == n.InstanceId);

                        // The folder is not added when the parent is not loaded, when the parent
                        // still holds a placeholder (expanding it later fetches the new folder
                        // anyway), or when a child with that Id is already present.
                        if (parentNode != null &&
                            !parentNode.Children.OfType<IPlaceholderNode>().Any() &&
                            !parentNode.Children.Any(i => i.Id == n.FolderId))
                        {
                            await _dispatcherProvider.InvokeAsync(
                                    () =>
                                    {
                                        // AddChildNode inserts the new folder in name order and
                                        // records it in _index.
                                        AddChildNode(
                                                parentNode,
                                                new TreeChildNodeDto
                                                {
                                                    Id = n.FolderId,
                                                    Name = n.Name,
                                                    Type = ContentType.Folder,
                                                    Uuid = n.Uuid,
                                                    Hidden = n.Hidden,
                                                    HasChildren = n.HasChildren,
                                                });
                                    },
                                    DispatcherPriority.Normal,
                                    _input.CancellationToken);
                        }
                    });
        }

        public void Initialise()
        {
            // The busy state covers only the subscriptions below, so commands that check IsBusy
            // stay disabled until they are in place.
            OperationStarted();
            try
            {
                // SelectedItem is read again inside the task when it runs, so a selection that
                // changes before then is loaded in its newer form.
                _selectedNameChanged = (o, s) =>
                {
                    if (s.PropertyName == nameof(SelectedItem) && SelectedItem != null)
                    {
                        STATask.Run(async () => await SelectNodeImpl(SelectedItem));
                    }
                };
                PropertyChanged += _selectedNameChanged;

                _ioc.ApplicationMessenger.Register<RowNavigationMessage>(
                    this,
                    _input.ViewId,
                    true,
                    n =>
                    {
                        // Document rows are skipped; they are not folder nodes in this tree.
                        if (n.RowItem is IDocumentRowItemViewModel)
                        {
                            return;
                        }

                        // This works only for nodes already in _index. Otherwise NavigateTo logs a
                        // warning and the selection stays as it was.
                        NavigateTo(n.RowItem.Id);
                    },
                    true);

                // Goto-path and search-result messages both carry a full path, which
                // SendNodeNavigatedMessage merges into the tree and then selects. SelectNodeImpl
                // sends a GotoPathMessage for favourites that are not loaded yet, and it ends up
                // here.
                _ioc.ApplicationMessenger.Register<GotoPathMessage>(
                        this,
                        _input.ViewId,
                        true,
                        async n =>
                        {
                            await SendNodeNavigatedMessage(new NavigateToResponse
                            {
                                Tree = n.Tree.ToList(),
                                ContainerState = n.ContainerState,
                                Statistics = n.Statistics,
                                CurrentPathState = n.CurrentPathState
                            });
                        },
                        true);

                _ioc.ApplicationMessenger.Register<ShowSearchResultsMessage>(
                        this,
                        _input.ViewId,
                        true,
                        async n =>
                        {
                            await SendNodeNavigatedMessage(new NavigateToResponse
                            {
                                Tree = n.Tree.ToList(),
                                ContainerState = n.ContainerState,
                                Statistics = n.Statistics,
                                CurrentPathState = n.CurrentPathState
                            });
                        },
                        true);
            }
            finally
            {
                OperationEnded();
            }
        }

        public void SetMode(FolderNavigationMode mode)
        {
            // The earlier mode is captured before it is overwritten, because only leaving
            // search-criteria mode needs any follow-up.
            var isCriteria = _mode == FolderNavigationMode.SearchCriteriaMode;

            _mode = mode;

            if (!isCriteria)
            {
                return;
            }

            // SelectedItem already holds this node, so its setter returns early. NavigateTo
            // therefore only sets IsExpanded and IsSelected here and does not itself start
            // SelectNodeImpl.
            if (SelectedItem != null)
            {
                NavigateTo(SelectedItem);
            }
        }

        /// <summary>
        /// The nodes list is the path from the root to the target, with the target last, and it
        /// must not be empty because Last is called on it. Nodes already in _index are reused; new
        /// ones are created, given their children and appended to the top level.
        /// </summary>
        private async Task Populate(IList<TreeNodeDto> nodes)
        {
            if (nodes == null)
            {
                throw new ArgumentNullException(nameof(nodes));
            }

            // This runs only on the first call: it creates the favourites root, then fetches the
            // favourites from the server outside the dispatcher, then adds them on the dispatcher.
            if (Children.OfType<IFavouritesRootNode>().Any() == false)
            {
                await _dispatcherProvider.InvokeAsync(
                        () =>
                        {
                            _favouritesRootNode = _ioc.CreateFavouritesRootNode();
                            _favouritesRootNode.IsExpanded = true;
                            Children.Add(_favouritesRootNode);
                        },
                        DispatcherPriority.Normal,
                        _input.CancellationToken);

                var favouriteItems = await _ioc.GetFavouritesUow(new GetFavouritesUowInput(_input.Connection, _input.CancellationToken))
                        .Run();

                await _dispatcherProvider.InvokeAsync(
                        () =>
                        {
                            foreach (var favouriteItem in favouriteItems)
                            {
                                var favourite = _ioc.CreateFavouriteNode(new FavouriteNodeInput(favouriteItem.InstanceId, favouriteItem.ObjectId));
                                favourite.Name = favouriteItem.Name;
                                _favouritesRootNode.Children.Add(favourite);
                            }
                        },
                        DispatcherPriority.Normal,
                        _input.CancellationToken);
            }

            // The target is taken up front so the loop below can tell it apart from the nodes
            // along its path.
            var lastNode = nodes.Last();

            await _dispatcherProvider.InvokeAsync(
                    () =>
                    {
                        foreach (var node in nodes)
                        {
                            // Looking the node up first means a node already loaded, for example
                            // by expansion, is reused and not added a second time.
                            var nodeModel = FindById(node.Id);
                            if (nodeModel == null)
                            {
                                nodeModel = CreateNodeImpl(node);
                                nodeModel.Name = node.Name;
                                nodeModel.AutomationId = Convert.ToString(node.Id, CultureInfo.InvariantCulture);
                                nodeModel.AutomationName = $"{node.Id}{node.Name}";
                                // The callback fetches children only while a placeholder is
                                // present, so expanding a node that is already loaded causes no
                                // server call.
                                nodeModel.Expand = n =>
                                {
                                    if (n is ITreeNodeWithChildrenViewModel m &&
                                        m.Children.OfType<PlaceholderNode>().Any())
                                    {
                                        _ = ExpandAsyncImpl(m);
                                    }
                                };

                                if (nodeModel is RootNode)
                                {
                                    nodeModel.IsExpanded = true;
                                }

                                if (nodeModel is ITreeNodeWithChildrenViewModel nodeWithChildren &&
                                    node != null)
                                {
                                    // Children arriving with the path replace whatever the new
                                    // node holds, and each child is recorded in _index. A path
                                    // node with no children keeps none here.
                                    if (node.Children?.Count > 0)
                                    {
                                        nodeWithChildren.Children.Clear();
                                        foreach (var childNode in node.Children)
                                        {
                                            var childModel = CreateChildNode(childNode, nodeWithChildren);

                                            childModel.ParentNode = nodeModel;

                                            nodeWithChildren.Children.Add(childModel);
                                            _index.Add(childModel);
                                        }
                                    }
                                }

                                // A newly created path node is appended to the top-level Children
                                // and to _index, not under its parent in the path.
                                Children.Add(nodeModel);
                                _index.Add(nodeModel);
                            }
                            else
                            {
                                // An existing node gets the path's children only while it still
                                // shows a placeholder; children that are already loaded are kept
                                // as they are.
                                if (node.Children?.Any() == true &&
                                    nodeModel is ITreeNodeWithChildrenViewModel nodeWithChildren &&
                                    nodeWithChildren.Children.OfType<IPlaceholderNode>().Any())
                                {
                                    nodeWithChildren.Children.Clear();
                                    foreach (var childNode in node.Children)
                                    {
                                        AddChildNode(nodeWithChildren, childNode);
                                    }
                                }
                            }

                            // Every path node except the target is expanded. For example, for the
                            // path Root, Instance 7, Folder 42, Root and Instance 7 are expanded
                            // and Folder 42 is left as it was.
                            if (node != lastNode)
                            {
                                nodeModel.IsExpanded = true;
                            }
                        }
                    },
                    DispatcherPriority.Normal,
                    _input.CancellationToken);
        }

        /// <summary>
        /// The return value tells SelectNodeImpl whether a favourite's target is already in the
        /// tree or must be resolved by the server.
        /// </summary>
        private bool NavigateTo(long id)
        {
            var treeItem = FindById(id);
            if (treeItem == null)
            {
                Log.Warning($"{this}: Coud not navigate to {id} it is not in the tree");
                return false;
            }

            NavigateTo(treeItem);

            return true;
        }

        private void NavigateTo(ITreeNodeViewModel treeItem)
        {
            // SelectedItem is set before the flags, so its change notification can start
            // SelectNodeImpl. A null node throws before anything changes.
            SelectedItem = treeItem ?? throw new ArgumentNullException(nameof(treeItem));
            if (treeItem is ITreeNodeWithChildrenViewModel)
            {
                treeItem.IsExpanded = true;
            }

            treeItem.IsSelected = true;
        }

        private async Task SelectNodeImpl(ITreeNodeViewModel selectedNode)
        {
            if (selectedNode == null)
            {
                throw new ArgumentNullException(nameof(selectedNode));
            }

            // The favourites root and placeholders have no server-side location, so selecting them
            // loads nothing.
            if (selectedNode is FavouritesRootNode)
            {
                return;
            }

            if (selectedNode is PlaceholderNode)
            {
                return;
            }

            try
            {
                // Marks this node busy for the whole navigation; the finally block clears it on
                // every exit path, including the early returns.
                selectedNode.OperationStarted();

                if (selectedNode is FavouriteNode favourite)
                {
                    // When the favourite's target is loaded, selecting it re-enters this method
                    // through the SelectedItem handler, and this call ends here.
                    if (NavigateTo(favourite.Id))
                    {
                        return;
                    }

                    var favouriteNavigationResult =
                            await _ioc.NavigateToFavouriteUow(
                                          new NavigateToFavouriteUowInput(_input.ViewId, favourite, _input.Connection, _input.CancellationToken))
                                      .Run();

                    // The resolved path goes out as a GotoPathMessage, which the handler
                    // registered in Initialise merges into the tree and selects.
                    _ioc.ApplicationMessenger.Send(
                            new GotoPathMessage(favouriteNavigationResult.Tree,
                                                favouriteNavigationResult.ContainerState,
                                                favouriteNavigationResult.Statistics,
                                                favouriteNavigationResult.CurrentPathState),
                            _input.ViewId);

                    return;
                }

                if (_mode == FolderNavigationMode.FolderNavigation)
                {
                    // The server task is started but not awaited before the message is sent, so
                    // listeners get the pending task and can await it themselves.
                    Task<NavigateToResponse> navigationResult =
                            _ioc.NavigateTreeNodeUow(new NavigateTreeNodeUowInput(_input.ViewId, selectedNode, _input.Connection, _input.CancellationToken))
                                .Run();

                    selectedNode.IsSelected = true;

                    _ioc.ApplicationMessenger.Send(new NodeNavigatedMessage(_mode, selectedNode, navigationResult), _input.ViewId);

                    var navigateToResponse = await navigationResult;

                    // If the node's children were never fetched, the placeholder is swapped for
                    // the children of the last path element in the response.
                    if (selectedNode is ITreeNodeWithChildrenViewModel nodeWithChildren && nodeWithChildren.Children.OfType<IPlaceholderNode>().Any())
                    {
                        await _dispatcherProvider.InvokeAsync(
                                () =>
                                {
                                    nodeWithChildren.Children.Clear();
                                    foreach (var childNode in navigateToResponse.Tree.Last().Children)
                                    {
                                        AddChildNode(nodeWithChildren, childNode);
                                    }
                                },
                                DispatcherPriority.Normal,
                                _input.CancellationToken);
                    }

                    return;
                }

                // Other modes send the message with a finished task holding null, and no server
                // call is made.
                _ioc.ApplicationMessenger.Send(new NodeNavigatedMessage(_mode, selectedNode, Task.FromResult((NavigateToResponse) null)), _input.ViewId);
            }
            catch (WebApiFaultException<ViewNotFoundFault> ex)
            {
                // Only a view-not-found fault is caught here; any other exception leaves the
                // method.
                await _ioc.ViewNotFoundExceptionHandler.HandleException(ex);
            }
            finally
            {
                selectedNode.OperationEnded();
            }
        }

        /// <summary>
        /// Fetches one node's children from the server and replaces its current children, normally
        /// the placeholder, with them in name order.
        /// </summary>
        private async Task ExpandAsyncImpl(ITreeNodeWithChildrenViewModel parentNode)
        {
            if (parentNode == null)
            {
                throw new ArgumentNullException(nameof(parentNode));
            }

            try
            {
                // A node that is selected and expanded is skipped, because in folder mode
                // SelectNodeImpl fills in the children of the selected node itself.
                if (SelectedItem == parentNode && parentNode.IsExpanded)
                {
                    return;
                }

                parentNode.OperationStarted();

                var expandResponse =
                        await _ioc.ExpandTreeNodeUow(new ExpandTreeNodeUowInput(_input.ViewId, parentNode, _input.Connection, _input.CancellationToken))
                            .Run();

                await _dispatcherProvider.InvokeAsync(
                        () =>
                        {
                            // Clearing and refilling happen in one dispatcher call, so the bound
                            // tree never shows a partly filled list.
                            parentNode.Children.Clear();
                            foreach (var childNode in expandResponse.TreeNode.Children)
                            {
                                AddChildNode(parentNode, childNode);
                            }
                        },
                        DispatcherPriority.Normal,
                        _input.CancellationToken);
            }
            finally
            {
                parentNode.OperationEnded();
            }
        }

        /// <summary>
        /// Builds a child node with CreateChildNode, inserts it among the parent's children by
        /// name, and records it in _index.
        /// </summary>
        private void AddChildNode(ITreeNodeWithChildrenViewModel parentNode, TreeChildNodeDto childNode)
        {
            if (parentNode == null)
            {
                throw new ArgumentNullException(nameof(parentNode));
            }

            if (childNode == null)
            {
                throw new ArgumentNullException(nameof(childNode));
            }

            var childModel = CreateChildNode(childNode, parentNode);

            childModel.ParentNode = parentNode;

            // The insert position comes from sorting the existing names plus the new one with the
            // default string comparer. For example, existing "Alpha" and "Delta" plus new "Beta"
            // sort to [Alpha, Beta, Delta], so Beta goes in at index 1. With equal names, IndexOf
            // gives the first match, so the new node goes before its namesake.
            var order = parentNode.Children.Select(c => c.Name).ToList();
            order.Add(childNode.Name);
            order.Sort();

            parentNode.Children.Insert(order.IndexOf(childNode.Name), childModel);

            _index.Add(childModel);
        }

        /// <summary>
        /// Builds and configures a child node but does not attach it; callers add it to the parent
        /// and to _index.
        /// </summary>
        private ITreeNodeViewModel CreateChildNode(TreeChildNodeDto childNode, ITreeNodeViewModel parentNode)
        {
            if (childNode == null)
            {
                throw new ArgumentNullException(nameof(childNode));
            }

            var nodeModel = CreateNodeImpl(childNode, parentNode);

            nodeModel.Name = childNode.Name;
            nodeModel.AutomationId = Convert.ToString(childNode.Id, CultureInfo.InvariantCulture);
            nodeModel.AutomationName = $"{childNode.Id}{childNode.Name}";

            if (nodeModel is FolderNode folder)
            {
                folder.Hidden = childNode.Hidden;
            }

            // The same lazy-expand callback as in Populate: only a node that still holds a
            // placeholder triggers a fetch.
            nodeModel.Expand = n =>
            {
                if (n is ITreeNodeWithChildrenViewModel m &&
                    m.Children.OfType<PlaceholderNode>().Any())
                {
                    _ = ExpandAsyncImpl(m);
                }
            };

            // A node that reports children gets a placeholder, so the tree shows an expander and
            // the first expand fetches the real children.
            if (childNode.HasChildren)
            {
                if (nodeModel is ITreeNodeWithChildrenViewModel nodeWithChildren)
                {
                    var placeholderNode = _ioc.CreatePlaceholderNode(new PlaceholderNodeInput());
                    placeholderNode.Name = "...";
                    // The placeholder takes the automation id and name of the node it sits in.
                    placeholderNode.AutomationId = Convert.ToString(childNode.Id, CultureInfo.InvariantCulture);
                    placeholderNode.AutomationName = $"{childNode.Id}{childNode.Name}";
                    nodeWithChildren.Children.Add(placeholderNode);
                }
            }

            return nodeModel;
        }

        /// <summary>
        /// Maps a path node's content type to a node model through the matching factory. Folder and
        /// set nodes take their instance id from the parent node. Any other type throws
        /// UnknownNodeTypeException.
        /// </summary>
        private ITreeNodeViewModel CreateNodeImpl(TreeNodeDto treeNode, ITreeNodeViewModel parentNode = null)
        {
            if (treeNode == null)
            {
                throw new ArgumentNullException(nameof(treeNode));
            }

            switch (treeNode.Type)
            {
                case ContentType.Root:
                    return _ioc.CreateRootNode(new RootNodeInput());

                case ContentType.Instance:
                    return _ioc.CreateInstanceNode(new InstanceNodeInput(treeNode.Id));

                case ContentType.Folder:
                    return _ioc.CreateFolderNode(new FolderNodeInput(parentNode.GetInstanceId(), treeNode.Id, false));

                case ContentType.Set:
                    return _ioc.CreateSetNode(new SetNodeInput(parentNode.GetInstanceId(), treeNode.Id));
            }

            throw new UnknownNodeTypeException();
        }

        /// <summary>
        /// Same mapping for child nodes, except that folders also receive the Hidden flag from the
        /// data.
        /// </summary>
        private ITreeNodeViewModel CreateNodeImpl(TreeChildNodeDto treeNode, ITreeNodeViewModel parentNode)
        {
            if (treeNode == null)
            {
                throw new ArgumentNullException(nameof(treeNode));
            }

            switch (treeNode.Type)
            {
                case ContentType.Folder:
                    return _ioc.CreateFolderNode(new FolderNodeInput(parentNode.GetInstanceId(), treeNode.Id, treeNode.Hidden));

                case ContentType.Set:
                    return _ioc.CreateSetNode(new SetNodeInput(parentNode.GetInstanceId(), treeNode.Id));

                case ContentType.Root:
                    return _ioc.CreateRootNode(new RootNodeInput());

                case ContentType.Instance:
                    return _ioc.CreateInstanceNode(new InstanceNodeInput(treeNode.Id));
            }

            throw new UnknownNodeTypeException();
        }

        /// <summary>
        /// Linear search over _index, so the cost grows with the number of nodes loaded.
        /// </summary>
        private ITreeNodeViewModel FindById(long Id) => _index.FirstOrDefault(i => i.Id == Id);

        /// <summary>
        /// Merges a server path into the tree, selects its target, records it in history and
        /// announces it with a finished task, so no second server request is made.
        /// </summary>
        private async Task SendNodeNavigatedMessage(NavigateToResponse navigate)
        {
            OperationStarted();
            try
            {
                await _dispatcherProvider.InvokeAsync(
                        async () =>
                        {
                            await Populate(navigate.Tree);
                            var folderInstanceNode = FindById(navigate.Tree.Last().Id);
                            // Writing the field bypasses the setter, so no PropertyChanged is
                            // raised and the handler does not start SelectNodeImpl for a path the
                            // server has already returned. If the target is not found, the first
                            // top-level node is selected.
                            _selectedItem = folderInstanceNode ?? Children.First();
                            _selectedItem.IsSelected = true;
                            // Because the node is now the last back entry, AddBackHistory skips it
                            // when the NodeNavigatedMessage below comes back to this view.
                            BackHistory.Add(folderInstanceNode);
                            _ioc.ApplicationMessenger.Send(
                                    new NodeNavigatedMessage(_mode, folderInstanceNode, Task.FromResult(navigate)),
                                    _input.ViewId);
                        },
                        DispatcherPriority.Normal,
                        _input.CancellationToken);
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
        /// Detaches the selection handler and removes every messenger registration made for this
        /// instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                PropertyChanged -= _selectedNameChanged;
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }

        #region History

        public ICommand GoBack { get; private set; }

        public ICommand GoForward { get; private set; }

        public ICommand GoToParent { get; private set; }

        /// <summary>
        /// Back history ends with the current location; forward history ends with the entry that
        /// GoForward moves to next.
        /// </summary>
        public ObservableCollection<ITreeNodeViewModel> BackHistory { get; } = new ObservableCollection<ITreeNodeViewModel>();
        public ObservableCollection<ITreeNodeViewModel> ForwardHistory { get; } = new ObservableCollection<ITreeNodeViewModel>();

        private void InitialiseHistory()
        {
            // GoBack and GoForward are disabled while busy or while their list is empty.
            GoBack = new RelayCommand(async o => await MoveBackToForwardLast(), o => !IsBusy && BackHistory.Any());
            GoForward = new RelayCommand(async o => await MoveForwardToBackLast(), o => !IsBusy && ForwardHistory.Any());
            // GoToParent is enabled only when the selection's parent is a folder, instance or root
            // node.
            GoToParent = new RelayCommand(_ => AddParentHistory(SelectedItem.ParentNode), o => !IsBusy && IsValidFolder(SelectedItem?.ParentNode));

            // Each NodeNavigatedMessage for this view, including those this class sends itself, is
            // recorded on the dispatcher through AddBackHistory.
            _ioc.ApplicationMessenger.Register<NodeNavigatedMessage>(this,
                    _input.ViewId,
                    true,
                    async n =>
                    {
                        await _dispatcherProvider.InvokeAsync(() => AddBackHistory(n.Node), DispatcherPriority.Normal, _input.CancellationToken);
                    },
                    true);
        }

        /// <summary>
        /// Sets, favourites, placeholders and the favourites root fail this test, so they never
        /// enter the history or become a GoToParent target.
        /// </summary>
        private static bool IsValidFolder(ITreeNodeViewModel node) => node is IFolderNode || node is IInstanceNode || node is IRootNode;

        /// <summary>
        /// The node most recently recorded or stepped to. It re-seeds BackHistory when that list is
        /// empty and is read by the move methods.
        /// </summary>
        private ITreeNodeViewModel _selectedHistoryNode;

        private void AddParentHistory(ITreeNodeViewModel parentNode)
        {
            if (!IsValidFolder(parentNode))
            {
                return;
            }

            // The parent is not added twice in a row. Because it is already the last back entry,
            // the NodeNavigatedMessage caused by selecting it is skipped by AddBackHistory.
            if (BackHistory.LastOrDefault() != parentNode)
            {
                BackHistory.Add(parentNode);
            }

            ForwardHistory.Clear();
            // Setting the selection starts the server navigation through the handler from
            // Initialise.
            SelectedItem = parentNode;
        }

        private void AddBackHistory(ITreeNodeViewModel treeNode)
        {
            // Navigations that already match the last back or last forward entry come from history
            // moves or from SendNodeNavigatedMessage, and are not recorded again.
            if (!IsValidFolder(treeNode) || BackHistory.LastOrDefault() == treeNode || ForwardHistory.LastOrDefault() == treeNode)
            {
                return;
            }

            // Any new navigation drops the forward list.
            ForwardHistory.Clear();

            // Re-seeds an empty back list with the previous location. For example, with
            // BackHistory empty and _selectedHistoryNode A, navigating to B leaves BackHistory as
            // [A, B].
            if (!BackHistory.Any() && _selectedHistoryNode != null)
            {
                BackHistory.Add(_selectedHistoryNode);
            }

            _selectedHistoryNode = treeNode;
            BackHistory.Add(_selectedHistoryNode);
        }

        private async Task MoveForwardToBackLast()
        {
            OperationStarted();
            try
            {
                // For example, with ForwardHistory [X, Y]: Y is removed and added to the back
                // list, _selectedHistoryNode becomes X, the count is 1, so the forward list is
                // cleared, X is appended to the back list and X is selected. With ForwardHistory
                // [Y] alone, the history node becomes null and Y is selected.
                var currentPath = ForwardHistory.Last();
                await _dispatcherProvider.InvokeAsync(
                        () =>
                        {
                            ForwardHistory.RemoveAt(ForwardHistory.Count - 1);

                            BackHistory.Add(currentPath);
                            _selectedHistoryNode = ForwardHistory.LastOrDefault();

                            // if there were more than 1 items left before removing the last item in the foward history, that means their
                            // will be no navigation back to forward so clear teh history to prevent unwated operations.
                            if (ForwardHistory.Count == 1 && _selectedHistoryNode != null)
                            {
                                ForwardHistory.Clear();

                                BackHistory.Add(_selectedHistoryNode);
                            }

                            SelectedItem = _selectedHistoryNode ?? currentPath;
                        },
                        DispatcherPriority.Normal,
                        _input.CancellationToken);

                // Awaited here so that the busy state covers the server navigation and a
                // view-not-found fault reaches the catch below.
                await SelectNodeImpl(SelectedItem);
            }
            catch (WebApiFaultException<ViewNotFoundFault> e)
            {
                await _ioc.ViewNotFoundExceptionHandler.HandleException(e);
            }
            finally
            {
                OperationEnded();
            }
        }

        private async Task MoveBackToForwardLast()
        {
            // Nothing happens when the back list holds at most the current location and there is
            // nothing forward.
            if (BackHistory.Count <= 1 && !ForwardHistory.Any())
            {
                return;
            }

            OperationStarted();
            try
            {
                // For example, with BackHistory [A, B, C]: C moves to the forward list and B is
                // selected. With BackHistory [A, B]: B moves forward, A is left as the only entry,
                // so the back list is cleared, A is appended to the forward list and A is
                // selected.
                var currentPath = BackHistory.Last();
                await _dispatcherProvider.InvokeAsync(
                        () =>
                        {
                            BackHistory.RemoveAt(BackHistory.Count - 1);

                            ForwardHistory.Add(currentPath);
                            _selectedHistoryNode = BackHistory.LastOrDefault();

                            // if there were more than 1 items left before removing the last item in the back history, that means their
                            // will be no navigation back to forward so clear teh history to prevent unwated operations.
                            if (BackHistory.Count == 1 && _selectedHistoryNode != null)
                            {
                                BackHistory.Clear();

                                ForwardHistory.Add(_selectedHistoryNode);
                            }

                            SelectedItem = _selectedHistoryNode ?? currentPath;
                        },
                        DispatcherPriority.Normal,
                        _input.CancellationToken);

                // Awaited for the same reason as in MoveForwardToBackLast: the busy state and the
                // fault handling cover the navigation.
                await SelectNodeImpl(SelectedItem);
            }
            catch (WebApiFaultException<ViewNotFoundFault> e)
            {
                await _ioc.ViewNotFoundExceptionHandler.HandleException(e);
            }
            finally
            {
                OperationEnded();
            }
        }

        #endregion
    }
}
