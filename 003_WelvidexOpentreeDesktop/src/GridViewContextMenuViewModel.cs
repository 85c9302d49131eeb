/*
 * Builds the task entries of a grid view's context menu from the available task state of the view
 * and keeps them current while the menu is open. Messenger handlers record the navigated node and
 * the row selection. When a task notification or a clipboard change arrives while the menu is
 * open, they rebuild the menu. Refresh stores a close delegate, then fetches the task state and
 * runs RefreshTasksMenu, which fills Tasks with the active check-in entry, the per-object task
 * entries and synthesized Copy or Paste commands. An async reader/writer lock keeps a rebuild from
 * overlapping the moment the menu is closed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Welvidex.Opentree.WebApi;
using Nito.AsyncEx;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    [IocType(typeof(IGridViewContextMenuViewModel))]
    internal class GridViewContextMenuViewModel : AbstractViewModel, IGridViewContextMenuViewModel
    {
        /// <summary>
        /// Supplies the messenger, view manager, clipboard, unit-of-work and view-model factories
        /// used by every handler and command below.
        /// </summary>
        private readonly IGridViewContextMenuViewModelAggregateService _ioc;
        private readonly GridViewContextMenuViewModelInput _input;

        /// <summary>
        /// Refreshes take the reader side and the close wrapper takes the writer side, so closing
        /// waits for any rebuild in flight, and no rebuild starts while the close delegate is being
        /// cleared.
        /// </summary>
        private readonly AsyncReaderWriterLock _closeContextLock = new AsyncReaderWriterLock();

        /// <summary>
        /// Set on each navigation; it is the target of the current-path tasks and of every paste,
        /// and the paste command cannot execute while it is null.
        /// </summary>
        private TaskItem _currentPath;
        /// <summary>
        /// Null after navigation until the next selection message; refreshes pass a ToList snapshot
        /// so a later selection message cannot change the list a rebuild is using.
        /// </summary>
        private IList<TaskItem> _selectedItems;

        /// <summary>
        /// Non-null only from Refresh until the menu is closed through the wrapper, so the message
        /// handlers treat null as "menu closed" and skip rebuilding.
        /// </summary>
        private Action _closeContextMenu;

        public GridViewContextMenuViewModel(IGridViewContextMenuViewModelAggregateService ioc, GridViewContextMenuViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Navigating clears the selection, and InvalidateRequerySuggested makes WPF
            // re-evaluate CanExecute for commands that depend on _currentPath, such as paste.
            _ioc.ApplicationMessenger.Register<NodeNavigatedMessage>(this, _input.ViewId, true, n =>
            {
                _currentPath = n.Node.GetTaskItem();
                _selectedItems = null;

                CommandManager.InvalidateRequerySuggested();
            });

            // Only records the selection and does not rebuild the menu; the next Refresh or
            // notification-driven rebuild picks it up.
            _ioc.ApplicationMessenger.Register<RowSelectionChangedMessage>(this, input.ViewId, receiveDerivedMessagesToo: true, n =>
            {
                Log.Debug($"{this}: {nameof(RowSelectionChangedMessage)}: {n.RowItems.Count} selected items");

                _selectedItems = n.RowItems.GetTaskItems().ToList();
            });

            // Rebuilds an open menu when the wrapped notification is one that can change which
            // tasks are available.
            _ioc.ApplicationMessenger.Register<AvailableTasksChangedMessage>(this, _input.ViewId, true, async n =>
            {
                OperationStarted();

                try
                {
                    // Holding the reader lock across the check and the rebuild means the close
                    // wrapper cannot null the field between them.
                    using (await _closeContextLock.ReaderLockAsync(_input.CancellationToken))
                    {
                        if (_closeContextMenu == null)
                        {
                            return;
                        }

                        Type[] notificationsForRefreshType =
                        {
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

                        // Compares exact runtime types, so a notification of a type derived from
                        // one listed here does not trigger a rebuild.
                        if (notificationsForRefreshType.Any(i => n.InnerNotification.GetType().Equals(i)))
                        {
                            Log.Verbose($"{this}: Context menu is open and needs refreshing");

                            var taskState = await _ioc.ViewManager.GetAvailableTaskManager(_input.ViewId).GetTasks(_input.CancellationToken);
                            await RefreshTasksMenu(_closeContextMenu, _selectedItems?.ToList(), taskState);
                        }
                    }
                }
                finally
                {
                    OperationEnded();
                }
            });

            // Registered without the view id used by the other handlers, and it rebuilds without
            // filtering, because whether paste can run depends on the clipboard contents.
            _ioc.ApplicationMessenger.Register<ClipboardStateChangedMessage>(this, true, async n =>
            {
                OperationStarted();

                try
                {
                    using (await _closeContextLock.ReaderLockAsync(_input.CancellationToken))
                    {
                        if (_closeContextMenu == null)
                        {
                            return;
                        }

                        var taskState = await _ioc.ViewManager.GetAvailableTaskManager(_input.ViewId).GetTasks(_input.CancellationToken);
                        await RefreshTasksMenu(_closeContextMenu, _selectedItems?.ToList(), taskState);
                    }
                }
                finally
                {
                    OperationEnded();
                }
            });
        }

        public ObservableCollection<IViewModel> FeaturedItems { get; } = new ObservableCollection<IViewModel>();

        public ObservableCollection<IViewModel> Tasks { get; } = new ObservableCollection<IViewModel>();

        /// <summary>
        /// The menu is built with the wrapper stored in _closeContextMenu rather than the raw
        /// delegate, so closing from any menu item goes through the writer lock.
        /// </summary>
        public async Task Refresh(Action closeContextMenu)
        {
            // The wrapper awaits the writer lock before clearing the field, so it waits for any
            // refresh holding a reader lock to finish without blocking the calling thread; once
            // it has cleared the field, handlers see null and skip refreshing a closed menu.
            _closeContextMenu = async () =>
            {
                using (await _closeContextLock.WriterLockAsync(_input.CancellationToken))
                {
                    _closeContextMenu = null;
                    // The raw delegate may be null; only the field reset is then performed.
                    closeContextMenu?.Invoke();
                }
            };

            // Taken after the wrapper is stored, so a notification arriving during this rebuild
            // already sees an open menu and waits its turn as another reader.
            using (await _closeContextLock.ReaderLockAsync(_input.CancellationToken))
            {
                var taskState = await _ioc.ViewManager
                    .GetAvailableTaskManager(_input.ViewId)
                    .GetTasks(_input.CancellationToken);

                await RefreshTasksMenu(_closeContextMenu, _selectedItems?.ToList(), taskState);
            }
        }

        /// <summary>
        ///     Refresh all tasks in the context menu.
        /// </summary>
        /// <param name="closeContextMenu">Delegate to close the context menu.</param>
        /// <param name="selectedItems">Currently selected items.</param>
        /// <param name="taskState">Available task state.</param>
        private async Task RefreshTasksMenu(Action closeContextMenu, IList<TaskItem> selectedItems, AvailableTaskState taskState)
        {
            // Both arguments are required: the close delegate is handed to every created item, and
            // the task state supplies every list read below.
            if (closeContextMenu == null)
            {
                throw new ArgumentNullException(nameof(closeContextMenu));
            }

            if (taskState == null)
            {
                throw new ArgumentNullException(nameof(taskState));
            }

            // Paired with OperationEnded in the finally block so the busy count stays balanced
            // even if building fails; the Copy and Paste commands check IsBusy in their
            // CanExecute.
            OperationStarted();

            try
            {
                Log.Debug($"{this}: Got {taskState.ActiveTasks.Count()} active tasks");

                var activeItems = new List<IViewModel>();

                // The copy and paste task types are removed from the regular lists and replaced by
                // the single synthesized Copy and Paste commands built further down.
                Type[] copyIdentifiers =
                {
                    typeof(FolderCopyDocumentTaskIdentifier),
                    typeof(FolderCopyFolderTaskIdentifier)
                };

                Type[] pasteIdentifiers =
                {
                    typeof(FolderPasteDocumentTaskIdentifier),
                    typeof(FolderPasteFolderTaskIdentifier)
                };

                // Copy and Paste are inserted right after the last of these open, checkout and
                // check-in entries so they appear beside them.
                Type[] placesAfterTypes =
                {
                    typeof(DocumentOpenTaskIdentifier),
                    typeof(DocumentGetWorkingCopyAndOpenTaskIdentifier),
                    typeof(DocumentCheckoutAndOpenTaskIdentifier),
                    typeof(DocumentCheckoutTaskIdentifier),
                    typeof(DocumentCheckinTaskIdentifier)
                };

                // The active check-in entry is only offered when rows are selected.
                if (selectedItems?.Any() == true)
                {
                    // Keeps the current user's check-in tasks that include at least one selected
                    // document (matched on both InstanceId and ChildId), and pairs each with just
                    // those matching child tasks.
                    var selection =
                        taskState.ActiveTasks
                            .Where(i =>
                                i.Owner.UserId == _input.Connection.Identity().Identity.UserId &&
                                i.TaskIdentity.TaskIdentifier is DocumentCheckinTaskIdentifier &&
                                i.ChildTasks.Any(i2 => _selectedItems.Any(i3 =>
                                    i3.ObjectType == ObjectType.Document &&
                                    i2.InstanceId == i3.InstanceId &&
                                    i2.ChildId == i3.ChildId)))
                            .Select(i => (User: i, Children: i.ChildTasks.Where(i2 => _selectedItems.Any(i3 =>
                                i3.ObjectType == ObjectType.Document &&
                                i2.InstanceId == i3.InstanceId &&
                                i2.ChildId == i3.ChildId)).ToList()))
                            .ToList();

                    // All matching check-ins share one menu entry, created through the dispatcher
                    // provider like every other item.
                    if (selection.Any())
                    {
                        activeItems.Add(await _dispatcherProvider.InvokeAsync(() =>
                            _ioc.CreateActiveTaskContextMenuItemViewModel(new ActiveTaskContextMenuItemViewModelInput(
                                selection,
                                closeContextMenu,
                                _input.ViewId,
                                _input.Connection,
                                _input.CancellationToken))));
                    }
                }

                Log.Debug($"{this}: Got {taskState.CurrentPathTasks.Count()} tasks for the current path");

                // Current-path tasks are shown only when nothing is selected; otherwise a
                // completed null task stands in and is skipped after WhenAll. For example, with a
                // folder open and two rows selected, only the selected-object tasks appear.
                var currentTasksUnsorted = _currentPath != null && selectedItems?.Any() != true
                    ? _dispatcherProvider.InvokeAsync(() => CreateTaskContextMenuItems(new[] { _currentPath },
                        taskState.CurrentPathTasks.Where(i => !pasteIdentifiers.Union(copyIdentifiers).Any(i2 => i.TaskIdentity.TaskIdentifier.GetType().Equals(i2))).ToList(),
                        closeContextMenu)).Task
                    : Task.FromResult<IList<ITaskContextMenuItemViewModel>>(null);

                Log.Debug($"{this}: Got {taskState.SelectedDocumentsTasks.Count()} tasks for any selected docs");
                // Each group sees only the selected items of its own ObjectType; a group with no
                // selected items of that type yields an empty list, so no entries appear for it.
                var selectedDocumentsTasksUnsorted =
                    _dispatcherProvider.InvokeAsync(() => CreateSelectedTaskContextMenuItems(ObjectType.Document, selectedItems,
                        taskState.SelectedDocumentsTasks.Where(i => !pasteIdentifiers.Union(copyIdentifiers).Any(i2 => i.TaskIdentity.TaskIdentifier.GetType().Equals(i2))).ToList(),
                        closeContextMenu)).Task;

                Log.Debug($"{this}: Got {taskState.SelectedFoldersTasks.Count()} tasks for any selected folders");
                var selectedFoldersTasksUnsorted =
                    _dispatcherProvider.InvokeAsync(() => CreateSelectedTaskContextMenuItems(ObjectType.Folder, selectedItems,
                        taskState.SelectedFoldersTasks.Where(i => !pasteIdentifiers.Union(copyIdentifiers).Any(i2 => i.TaskIdentity.TaskIdentifier.GetType().Equals(i2))).ToList(),
                        closeContextMenu)).Task;

                Log.Debug($"{this}: Got {taskState.SelectedSetsTasks.Count()} tasks for any selected setse");
                var selectedSetsTasksUnsorted =
                    _dispatcherProvider.InvokeAsync(() => CreateSelectedTaskContextMenuItems(ObjectType.Set, selectedItems,
                        taskState.SelectedSetsTasks,
                        closeContextMenu)).Task;

                // SelectedInstancesTasks may be null here; the null list reaches
                // CreateTaskContextMenuItems, which returns an empty list for it.
                Log.Debug($"{this}: Got {(taskState.SelectedInstancesTasks?.Count() ?? 0)} tasks for any selected instances");
                var selectedInstancesTasksUnsorted =
                    _dispatcherProvider.InvokeAsync(() => CreateSelectedTaskContextMenuItems(ObjectType.Instance, selectedItems,
                        taskState.SelectedInstancesTasks?.Where(i => !pasteIdentifiers.Union(copyIdentifiers).Any(i2 => i.TaskIdentity.TaskIdentifier.GetType().Equals(i2))).ToList(),
                        closeContextMenu)).Task;

                // The results keep the array order, so the menu lists current-path, document,
                // folder, set and then instance tasks.
                var allViableTasksUnsorted = await Task.WhenAll(new[]
                {
                    currentTasksUnsorted,
                    selectedDocumentsTasksUnsorted,
                    selectedFoldersTasksUnsorted,
                    selectedSetsTasksUnsorted,
                    selectedInstancesTasksUnsorted
                });

                var allViableTasks = allViableTasksUnsorted
                    .Where(t => t != null)
                    .SelectMany(t => t)
                    .ToList();

                // Clearing and refilling happen in one dispatcher call, so the bound collections
                // are not left half-built between steps.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    FeaturedItems.Clear();
                    Tasks.Clear();

                    // The active check-in entry always comes before the regular task entries.
                    foreach (var item in activeItems)
                    {
                        Tasks.Add(item);
                    }

                    foreach (var item in allViableTasks)
                    {
                        Tasks.Add(item);
                    }

                    // Copy is added only when rows are selected and a folder, current-path or
                    // document task carries a copy identifier.
                    if (selectedItems?.Any() == true && taskState.SelectedFoldersTasks.Union(taskState.CurrentPathTasks).Union(taskState.SelectedDocumentsTasks).Any(i =>
                            copyIdentifiers.Any(i2 =>
                                i.TaskIdentity.TaskIdentifier.GetType().Equals(i2))))
                    {
                        var copyCommand = _ioc.CreateCommandContextMenuItemViewModel(new CommandContextMenuItemViewModelInput(
                            async () =>
                            {
                                OperationStarted();

                                try
                                {
                                    // Only documents and folders reach the clipboard; selected sets
                                    // and instances are left out.
                                    var items = selectedItems
                                        .Where(t => t.ObjectType.Equals(ObjectType.Document))
                                        .Select(t => new ClipboardItem
                                        {
                                            TaskItem = t,
                                            TaskIdentity = _copyDocumentTaskIdentity
                                        }).ToList();

                                    var folders = selectedItems
                                        .Where(t => t.ObjectType.Equals(ObjectType.Folder))
                                        .Select(t => new ClipboardItem
                                        {
                                            TaskItem = t,
                                            TaskIdentity = _copyFolderTaskIdentity
                                        }).ToList();

                                    // The document and folder lists hold distinct objects, so
                                    // Union only concatenates them here.
                                    await _ioc.Clipboard.CopyAsync(items.Union(folders).ToList(), _input.CancellationToken);
                                }
                                finally
                                {
                                    OperationEnded();
                                }
                            },
                            () => !IsBusy && selectedItems?.Any() == true,
                            () => _closeContextMenu?.Invoke(),
                            new CopyContextMenuIdentifier(),
                            _input.ViewId,
                            _input.Connection,
                            _input.CancellationToken));

                        // Places the command after the highest-indexed open, checkout or check-in
                        // entry. For example, Tasks [Open, Rename, Checkout, Delete] gives a
                        // maximum index of 2, so Copy goes to index 3; with no such entry, it goes
                        // first.
                        var viableTasks = Tasks.OfType<TaskContextMenuItemViewModel>().Where(t => placesAfterTypes.Any(i => t.ViableTask.TaskIdentity.TaskIdentifier.GetType().Equals(i))).ToList();
                        if (viableTasks.Any())
                        {
                            Tasks.Insert(viableTasks.Max(m => Tasks.IndexOf(m)) + 1, copyCommand);
                        }
                        else
                        {
                            Tasks.Insert(0, copyCommand);
                        }
                    }

                    // Paste is the counterpart of copy and is offered only when nothing is
                    // selected, so at most one of the two commands is inserted in any rebuild.
                    if (selectedItems?.Any() != true && taskState.SelectedInstancesTasks.Union(taskState.CurrentPathTasks).Union(taskState.SelectedFoldersTasks).Any(i =>
                            pasteIdentifiers.Any(i2 =>
                                i.TaskIdentity.TaskIdentifier.GetType().Equals(i2))))
                    {
                        var pasteCommand = _ioc.CreateCommandContextMenuItemViewModel(new CommandContextMenuItemViewModelInput(
                            async () =>
                            {
                                OperationStarted();

                                try
                                {
                                    // Snapshots the clipboard, then starts one user task per item,
                                    // one after another, using the item's task definition and the
                                    // current path as the target.
                                    var clipboardItems = _ioc.Clipboard.CurrentItems.ToList();
                                    var responses = new List<CreateUserTaskResponse>();
                                    foreach (var item in clipboardItems)
                                    {
                                        responses.Add(await _ioc.StartUserTaskUow(new StartUserTaskUowInput(
                                            item.TaskIdentity.TaskDefinitionId,
                                            new List<TaskItem> { _currentPath },
                                            _input.Connection,
                                            _input.CancellationToken)).Run());
                                    }

                                    // Only the first started user task is announced to the view.
                                    _ioc.ApplicationMessenger.Send(new StartNewUserTaskMessage(responses.First().UserTask.UserTaskId), _input.ViewId);
                                }
                                finally
                                {
                                    OperationEnded();
                                }
                            },
                            () => !IsBusy && _ioc.Clipboard.CurrentItems.Any() && _currentPath != null && (_currentPath.ObjectType == ObjectType.Folder || (_currentPath.ObjectType == ObjectType.Set && _ioc.Clipboard.CurrentItems.All(item => item.TaskItem.ObjectType.Equals(ObjectType.Folder)))),
                            () => _closeContextMenu?.Invoke(),
                            new PasteContextMenuIdentifier(),
                            _input.ViewId,
                            _input.Connection,
                            _input.CancellationToken));

                        // Uses the same placement rule as Copy.
                        var viableTasks = Tasks.OfType<TaskContextMenuItemViewModel>().Where(t => placesAfterTypes.Any(i => t.ViableTask.TaskIdentity.TaskIdentifier.GetType().Equals(i))).ToList();
                        if (viableTasks.Any())
                        {
                            Tasks.Insert(viableTasks.Max(m => Tasks.IndexOf(m)) + 1, pasteCommand);
                        }
                        else
                        {
                            Tasks.Insert(0, pasteCommand);
                        }
                    }

                    Log.Debug($"{this}: There are {Tasks.Count} tasks in the context menu");
                });
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Returns an empty list rather than null when there is no selection, so the Any call in
        /// CreateTaskContextMenuItems is always safe on this path.
        /// </summary>
        private IList<TaskItem> GetSelectedTaskItemsByGroupType(ObjectType childType, IList<TaskItem> selectedItems)
        {
            var taskItems = selectedItems?.Where(i => i.ObjectType == childType).ToList();

            return taskItems ?? new List<TaskItem>();
        }

        private IList<ITaskContextMenuItemViewModel> CreateSelectedTaskContextMenuItems(
            ObjectType groupType,
            IList<TaskItem> selectedItems,
            IList<ViableTaskDto> tasks,
            Action closeContextMenu)
        {
            return CreateTaskContextMenuItems(
                GetSelectedTaskItemsByGroupType(groupType, selectedItems),
                tasks,
                closeContextMenu);
        }

        /// <summary>
        /// Produces one entry per viable task, and every entry shares the same list of target
        /// items.
        /// </summary>
        private IList<ITaskContextMenuItemViewModel> CreateTaskContextMenuItems(
            IList<TaskItem> selectedItems,
            IList<ViableTaskDto> tasks,
            Action closeContextMenu)
        {
            // A null task list, such as a missing instance task list, yields no entries.
            if (tasks == null)
            {
                return new List<ITaskContextMenuItemViewModel>();
            }

            // With no target items of the group's type, none of that group's tasks are shown.
            if (!selectedItems.Any())
            {
                return new List<ITaskContextMenuItemViewModel>();
            }

            return tasks.Select(i =>
                    _ioc.CreateTaskContextMenuItemViewModel(new TaskContextMenuItemViewModelInput(
                        i,
                        selectedItems,
                        closeContextMenu,
                        _input.ViewId,
                        _input.Connection,
                        _input.CancellationToken)))
                .ToList();
        }

        /// <summary>
        /// No validation is performed; the view model is always reported valid.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <inheritdoc />
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (disposing)
                {
                    // Removes every messenger registration made in the constructor, so no handler
                    // runs after disposal.
                    _ioc.ApplicationMessenger.Unregister(this);
                }
            }
        }

        /// <summary>
        /// Fixed identity attached to copied documents; its TaskDefinitionId is what a later paste
        /// uses to start the user task.
        /// </summary>
        private static readonly TaskIdentityDto _copyDocumentTaskIdentity = new TaskIdentityDto
        {
            TaskDefinitionId = new Guid("9818DE49-E83C-4CBB-B62E-708B2B92F3D7"),
            TaskIdentifier = new FolderCopyDocumentTaskIdentifier(),
            Name = string.Empty
        };

        /// <summary>
        /// Counterpart identity attached to copied folders and read the same way by paste.
        /// </summary>
        private static readonly TaskIdentityDto _copyFolderTaskIdentity = new TaskIdentityDto
        {
            TaskDefinitionId = new Guid("45A8E5A5-BAFC-4EBD-92AD-EF341E127D7A"),
            TaskIdentifier = new FolderCopyFolderTaskIdentifier(),
            Name = string.Empty
        };
    }
}
