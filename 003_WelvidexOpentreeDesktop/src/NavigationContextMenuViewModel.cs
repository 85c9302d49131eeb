/*
 * Builds the items of a navigation tree node's context menu and keeps them current while the menu
 * is open. Refresh stores the clicked node and a close callback. RefreshTasksMenu then asks a unit
 * of work for the tasks available to that node, turns them into item view models on the dispatcher
 * and adds separate copy and paste command items. Two messenger subscriptions re-run the same
 * build when tasks or the clipboard change, and the stored close action serves as the "menu is
 * open" flag. An async reader/writer lock orders Refresh, these handler refreshes and the close
 * action, and Dispose removes the subscriptions.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu;
using Nito.AsyncEx;
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop
{
    [IocType]
    class NavigationContextMenuViewModel
        : AbstractViewModel,
        INavigationContextMenuViewModel,
        IContextMenu
    {
        #region Private properties
        private readonly INavigationContextMenuViewModelAggregateService _ioc;
        private readonly NavigationContextMenuViewModelInput _input;
        /// <summary>
        /// Task lists from the latest UpdateAvailableTasks call; RefreshTasksMenu reads them to
        /// build items and to decide whether copy and paste appear.
        /// </summary>
        private IList<ViableTaskDto> _selectedInstancesTasks;
        private IList<ViableTaskDto> _selectedFoldersTasks;
        private IList<ViableTaskDto> _selectedSetsTasks;
        /// <summary>
        /// Set by Refresh and cleared by the close action it wraps; the message handlers treat null
        /// as "menu closed" and skip refreshing.
        /// </summary>
        private Action _closeContextMenu;
        /// <summary>
        /// Node last passed to Refresh, reused when a handler rebuilds the open menu so the rebuild
        /// targets the same node.
        /// </summary>
        private object _dataContext;

        /// <summary>
        /// Refresh holds the reader side; the handlers and the close action take the writer side,
        /// so a handler rebuild or a close never overlaps a Refresh build.
        /// </summary>
        private readonly AsyncReaderWriterLock _closeContextLock = new AsyncReaderWriterLock();

        /// <summary>
        /// Identity stamped on clipboard entries for copied documents; paste later starts a user
        /// task from its TaskDefinitionId.
        /// </summary>
        private static TaskIdentityDto _copyDocumentTaskIdentity = new TaskIdentityDto
        {
            TaskDefinitionId = new Guid("9818DE49-E83C-4CBB-B62E-708B2B92F3D7"),
            TaskIdentifier = new FolderCopyDocumentTaskIdentifier(),
            Name = string.Empty
        };

        /// <summary>
        /// Same role as the document copy identity, for copied folders.
        /// </summary>
        private static TaskIdentityDto _copyFolderTaskIdentity = new TaskIdentityDto
        {
            TaskDefinitionId = new Guid("45A8E5A5-BAFC-4EBD-92AD-EF341E127D7A"),
            TaskIdentifier = new FolderCopyFolderTaskIdentifier(),
            Name = string.Empty
        };
        #endregion

        #region Public  properties
        /// <inheritdoc/>
        public ObservableCollection<IViewModel> Tasks { get; } = new ObservableCollection<IViewModel>();
        #endregion

        #region Constructor
        public NavigationContextMenuViewModel(INavigationContextMenuViewModelAggregateService ioc, NavigationContextMenuViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Scoped to this view's id; taking the writer lock keeps this rebuild from
            // interleaving with Refresh or the close action.
            _ioc.ApplicationMessenger.Register<AvailableTasksChangedMessage>(this, _input.ViewId, true, async n =>
            {
                using (await _closeContextLock.WriterLockAsync(_input.CancellationToken))
                {
                    if (_closeContextMenu == null)
                    {
                        return;
                    }

                    var validTaskTypes =  new[] {
                        typeof(UserTaskCompletedNotification),
                        typeof(UserTaskCreatedNotification),
                        typeof(UserTaskCancelledNotification),
                        typeof(UserTaskFailedNotification),
                        typeof(UserTaskTransferredNotification),
                        typeof(DocumentTaskCreatedNotification),
                        typeof(FolderTaskCreatedNotification),
                        typeof(TaskCompletedNotification),
                        typeof(TaskProgressedNotification),
                        typeof(ViewDocumentUpdatedNotification),
                        typeof(ViewDocumentRemovedNotification),
                        typeof(ViewFolderUpdatedNotification),
                        typeof(ViewFolderRemovedNotification)
                    };

                    // Matching is by exact runtime type, so a subclass of a listed notification
                    // does not trigger a rebuild.
                    if (validTaskTypes.Any(i => n.InnerNotification.GetType().Equals(i)))
                    {
                        Log.Verbose($"{this}: Context menu is open and needs refreshing");
                        await RefreshTasksMenu(_closeContextMenu, _dataContext);
                    }
                }
            }, true);

            // Clipboard changes decide whether paste is offered, so an open menu is rebuilt; this
            // overload takes no view id, and the model is marked busy while waiting for the lock.
            _ioc.ApplicationMessenger.Register<ClipboardStateChangedMessage>(this, true, async n =>
            {
                OperationStarted();
                try
                {
                    using (await _closeContextLock.WriterLockAsync(_input.CancellationToken))
                    {
                        if (_closeContextMenu == null)
                        {
                            return;
                        }

                        await RefreshTasksMenu(_closeContextMenu, _dataContext);
                    }
                }
                finally
                {
                    OperationEnded();
                }
            }, true);
        }
        #endregion

        #region Public  methods
        /// <inheritdoc/>
        public async Task Refresh(Action closeContextMenu = null, object dataContext = null)
        {
            // Stored before the lock is taken, so a handler rebuild that runs next uses this node.
            _dataContext = dataContext;

            // The close action wraps the caller's callback. Under the writer lock it clears the
            // open-menu state, so the message handlers stop refreshing once the menu has closed.
            // The writer lock is awaited, so the calling thread is not blocked while it waits.
            _closeContextMenu = new Action(async () =>
            {
                using (await _closeContextLock.WriterLockAsync(_input.CancellationToken))
                {
                    _dataContext = null;
                    _closeContextMenu = null;
                    // The caller's callback runs while the writer lock is still held.
                    closeContextMenu?.Invoke();
                }
            });

            using (await _closeContextLock.ReaderLockAsync(_input.CancellationToken))
            {
                await RefreshTasksMenu(_closeContextMenu, dataContext);
            }
        }

        /// <summary>
        /// Fetches tasks for the node, builds the grouped task items, and replaces the whole Tasks
        /// collection with them plus any copy and paste items; throws if no close action is given.
        /// </summary>
        private async Task RefreshTasksMenu(Action closeContextMenu, object dataContext = null)
        {
            if (closeContextMenu is null)
            {
                throw new ArgumentNullException(nameof(closeContextMenu));
            }

            OperationStarted();
            try
            {
                Log.Debug($"{this}: Refresh started");

                // Holds at most one entry, the task item of a tree node; any other data context
                // leaves it empty, so no group items, copy or paste are added and the menu ends up
                // empty.
                var selectedItems = new List<TaskItem>();
                if (dataContext != null)
                {
                    if (dataContext is ITreeNodeViewModel node)
                        selectedItems.Add(node.GetTaskItem());
                }

                // Must finish before the lists below are read, since it replaces the three
                // task-list fields.
                await UpdateAvailableTasks(selectedItems);

                // Copy and paste are added as command items further down, so tasks with these
                // identifiers are filtered out of the folder and document groups.
                var copyIdentifiers = new[]
                {
                    typeof(FolderCopyDocumentTaskIdentifier),
                    typeof(FolderCopyFolderTaskIdentifier)
                };

                var pasteIdentifiers = new[]
                {
                    typeof(FolderPasteDocumentTaskIdentifier),
                    typeof(FolderPasteFolderTaskIdentifier)
                };

                // Anchor tasks: copy and paste are placed right after the last of these in the
                // menu.
                var placesAfterTypes = new[]
                {
                    typeof(DocumentOpenTaskIdentifier),
                    typeof(DocumentGetWorkingCopyAndOpenTaskIdentifier),
                    typeof(DocumentCheckoutAndOpenTaskIdentifier),
                    typeof(DocumentCheckoutTaskIdentifier),
                    typeof(DocumentCheckinTaskIdentifier),
                };

                // The three groups are built at background priority on the dispatcher and awaited
                // together; WhenAll keeps the folder, set, document order when merging.
                var folderTasks = _dispatcherProvider.InvokeAsync(() => CreateSelectedTaskContextMenuItems(selectedItems, ObjectType.Folder, _selectedFoldersTasks.Where(i => !pasteIdentifiers.Union(copyIdentifiers).Any(i2 => i.TaskIdentity.TaskIdentifier.GetType().Equals(i2))).ToList(), closeContextMenu), DispatcherPriority.Background, _input.CancellationToken).Task;
                var setTasks = _dispatcherProvider.InvokeAsync(() => CreateSelectedTaskContextMenuItems(selectedItems, ObjectType.Set, _selectedSetsTasks, closeContextMenu), DispatcherPriority.Background, _input.CancellationToken).Task;
                var documentTasks = _dispatcherProvider.InvokeAsync(() => CreateSelectedTaskContextMenuItems(selectedItems, ObjectType.Instance, _selectedInstancesTasks.Where(i => !pasteIdentifiers.Union(copyIdentifiers).Any(i2 => i.TaskIdentity.TaskIdentifier.GetType().Equals(i2))).ToList(), closeContextMenu), DispatcherPriority.Background, _input.CancellationToken).Task;

                var tasks = await Task.WhenAll(folderTasks, setTasks, documentTasks);

                var allViableTasks = tasks.SelectMany(t => t).ToList();

                // Every change to the observable Tasks collection happens in this single
                // dispatcher callback.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    Tasks.Clear();

                    foreach (var task in allViableTasks)
                    {
                        Tasks.Add(task);
                    }

                    if (selectedItems.Any())
                    {
                        // The first selected item is both the source checked for copy and the
                        // target of paste.
                        var currentPath = selectedItems.First();

                        // Copy appears when a folder task carries a copy identifier; its command
                        // is enabled only when the model is not busy and the selected item is a
                        // folder.
                        if (_selectedFoldersTasks.Any(i => copyIdentifiers.Any(i2 => i.TaskIdentity.TaskIdentifier.GetType().Equals(i2))))
                        {
                            //Add copy 
                            var copy = _ioc.CreateCommandContextMenuItemViewModel(new CommandContextMenuItemViewModelInput(async () =>
                            {
                                OperationStarted();
                                try
                                {
                                    // Documents and folders get different task identities, so
                                    // paste later starts the matching copy task for each entry.
                                    var copyDocuments = selectedItems.Where(t => t.ObjectType.Equals(ObjectType.Document)).Select(t => new ClipboardItem { TaskItem = t, TaskIdentity = _copyDocumentTaskIdentity }).ToList();
                                    var copyfolders = selectedItems.Where(t => t.ObjectType.Equals(ObjectType.Folder)).Select(t => new ClipboardItem { TaskItem = t, TaskIdentity = _copyFolderTaskIdentity }).ToList();

                                    await _ioc.Clipboard.CopyAsync(copyDocuments.Union(copyfolders).ToList(), _input.CancellationToken);
                                }
                                finally
                                {
                                    OperationEnded();
                                }
                            }, () => !IsBusy && selectedItems.Any() && currentPath.ObjectType == ObjectType.Folder, () => _closeContextMenu?.Invoke(), new CopyContextMenuIdentifier(), _input.ViewId, _input.Connection, _input.CancellationToken));

                            // Example: Tasks [Open, Checkout, Rename] has anchors at 0 and 1, so
                            // copy is inserted at 2, giving [Open, Checkout, Copy, Rename].
                            var placesAfterTasks = Tasks.OfType<TaskContextMenuItemViewModel>().Where(i => placesAfterTypes.Any(i2 => i.ViableTask.TaskIdentity.TaskIdentifier.GetType().Equals(i2))).ToList();

                            if (placesAfterTasks.Any())
                            {
                                var index = placesAfterTasks.Max(i => Tasks.IndexOf(i));
                                Tasks.Insert(index + 1, copy);
                            }
                            else
                            {
                                // With no anchor present, the item goes to the top of the menu.
                                Tasks.Insert(0, copy);
                            }
                        }

                        // Paste needs a paste-capable task among folder or instance tasks and a
                        // non-empty clipboard; the command re-checks the clipboard when it runs.
                        if ((_selectedInstancesTasks.Union(_selectedFoldersTasks).Any(i => pasteIdentifiers.Any(i2 => i.TaskIdentity.TaskIdentifier.GetType().Equals(i2)))) && _ioc.Clipboard.CurrentItems.Any())
                        {
                            // Paste is offered on a folder, or on an instance only when every
                            // clipboard entry is a folder.
                            if (currentPath.ObjectType.Equals(ObjectType.Folder) || (currentPath.ObjectType.Equals(ObjectType.Instance) && _ioc.Clipboard.CurrentItems.All(item => item.TaskItem.ObjectType.Equals(ObjectType.Folder))))
                            {
                                //Add paste 
                                var paste = _ioc.CreateCommandContextMenuItemViewModel(new CommandContextMenuItemViewModelInput(async () =>
                                {
                                    OperationStarted();
                                    try
                                    {
                                        var responses = new List<CreateUserTaskResponse>();
                                        var clipboardItems = _ioc.Clipboard.CurrentItems.ToList();
                                        // Entries are started one at a time in clipboard order,
                                        // each as a user task on currentPath using the entry's
                                        // task definition.
                                        foreach (var item in clipboardItems)
                                        {
                                            var response = await _ioc.StartUserTaskUow(new StartUserTaskUowInput(item.TaskIdentity.TaskDefinitionId, new List<TaskItem>() { currentPath }, _input.Connection, _input.CancellationToken)).Run();
                                            responses.Add(response);
                                        }

                                        // Only the first started user task is announced to the
                                        // view.
                                        _ioc.ApplicationMessenger.Send(new StartNewUserTaskMessage(responses.First().UserTask.UserTaskId), _input.ViewId);
                                    }
                                    finally
                                    {
                                        OperationEnded();
                                    }
                                }, () => !IsBusy && _ioc.Clipboard.CurrentItems.Any() && (currentPath.ObjectType.Equals(ObjectType.Folder) || (currentPath.ObjectType.Equals(ObjectType.Instance) && _ioc.Clipboard.CurrentItems.All(item => item.TaskItem.ObjectType.Equals(ObjectType.Folder)))), () => _closeContextMenu?.Invoke(), new PasteContextMenuIdentifier(), _input.ViewId, _input.Connection, _input.CancellationToken));

                                // Recomputed after copy may have been inserted; with no anchors
                                // both items go to index 0, so paste ends up above copy.
                                var placesAfterTasks = Tasks.OfType<TaskContextMenuItemViewModel>().Where(i => placesAfterTypes.Any(i2 => i.ViableTask.TaskIdentity.TaskIdentifier.GetType().Equals(i2))).ToList();

                                if (placesAfterTasks.Any())
                                {
                                    var index = placesAfterTasks.Max(i => Tasks.IndexOf(i));
                                    Tasks.Insert(index + 1, paste);
                                }
                                else
                                {
                                    Tasks.Insert(0, paste);
                                }
                            }
                        }
                    }

                    Log.Debug($"{this}: There are {Tasks.Count} tasks in the context menu");
                }, DispatcherPriority.Background, _input.CancellationToken).Task;

                Log.Debug($"{this}: Refresh ended");
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Returns the items of one object type; a null list or null entries yield an empty result
        /// or are skipped, never an exception.
        /// </summary>
        private IList<TaskItem> GetSelectedTaskItemsByGroupType(IList<TaskItem> selectedItems, ObjectType groupType)
        {
            var taskItems = selectedItems?.Where(i => i != null && i.ObjectType == groupType).ToList();

            if (taskItems == null)
            {
                taskItems = new List<TaskItem>();
            }

            return taskItems;
        }

        /// <summary>
        /// Narrows the selection to one object type before building that group's items.
        /// </summary>
        private IList<ITaskContextMenuItemViewModel> CreateSelectedTaskContextMenuItems(IList<TaskItem> selectedItems, ObjectType groupType, IList<ViableTaskDto> tasks, Action closeContextMenu)
        {
            return CreateTaskContextMenuItems(GetSelectedTaskItemsByGroupType(selectedItems, groupType), tasks, closeContextMenu);
        }

        /// <summary>
        /// Returns an empty list when the task list is null or no item of the group is selected, so
        /// that group adds nothing to the menu.
        /// </summary>
        private IList<ITaskContextMenuItemViewModel> CreateTaskContextMenuItems(IEnumerable<TaskItem> taskItems, IList<ViableTaskDto> tasks, Action closeContextMenu)
        {
            if (tasks is null)
            {
                return new List<ITaskContextMenuItemViewModel>();
            }

            if (!taskItems.Any())
            {
                return new List<ITaskContextMenuItemViewModel>();
            }

            // Each task gets one item bound to the whole item list, so every menu item acts on all
            // items of its group.
            return tasks.Select(i => _ioc.CreateTaskContextMenuItemViewModel(new TaskContextMenuItemViewModelInput(i, taskItems.ToList(), closeContextMenu, _input.ViewId, _input.Connection, _input.CancellationToken))).ToList();
        }

        /// <inheritdoc/>
        public bool IsValid()
        {
            // Always valid; the menu has no user input to check.
            return true;
        }

        private async Task UpdateAvailableTasks(IList<TaskItem> selectedItems)
        {
            // A null selection is sent as an empty list; the three returned lists replace the
            // fields wholesale.
            var response = await _ioc.GetAvailableTasksUow(new GetAvailableTasksUowInput(_input.ViewId, selectedItems ?? new List<TaskItem>(), _input.Connection, _input.CancellationToken)).Run();

            _selectedInstancesTasks = response.SelectedInstancesTasks;
            _selectedFoldersTasks = response.SelectedFoldersTasks;
            _selectedSetsTasks = response.SelectedSetsTasks;
        }
        #endregion

        #region Dispose pattern
        /// <summary>
        /// Unregistering removes both message handlers, so no rebuild runs after disposal.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (disposing)
                {
                    _ioc.ApplicationMessenger.Unregister(this);
                }
            }
        }
        #endregion
    }
}
