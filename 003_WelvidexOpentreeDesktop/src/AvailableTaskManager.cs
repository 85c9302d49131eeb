/*
 * Keeps, for one view, the tasks that can be run on the current navigation path and row selection,
 * together with the user's active tasks, and publishes a new state when they change. The
 * constructor subscribes to navigation, selection and task lifecycle messages. Each handler
 * updates the cached selection or active-task list, then calls UpdateAvailableTasks, which fetches
 * the available-task lists and sends AvailableTasksChangedMessage to the view. Two async
 * reader-writer locks guard the available-task lists and the active-task list, and GetTasks reads
 * both under reader locks. Initialise loads the active tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Nito.AsyncEx;
using Serilog;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop
{
    [IocType]
    internal class AvailableTaskManager : IAvailableTaskManager, IDisposable
    {
        /// <summary>
        /// Supplies the messenger, the two unit-of-work factories and the view-not-found handler
        /// used below.
        /// </summary>
        private readonly IAvailableTaskManageAggregateService _ioc;
        private readonly AvailableTasksInput _input;

        /// <summary>
        /// Last navigated node; it is compared with Equals, so navigating again to an equal node
        /// triggers no fetch.
        /// </summary>
        private ITreeNodeViewModel? _node;
        /// <summary>
        /// Current row selection. Navigation sets it to null, and it stays null until a selection
        /// message arrives; it is passed as-is to the available-task fetch.
        /// </summary>
        private IList<TaskItem>? _selectedItems;

        /// <summary>
        /// The five available-task lists are replaced together from one fetch response and cleared
        /// together when the workflow is not found.
        /// </summary>
        private IList<ViableTaskDto>? _currentPathTasks;
        private IList<ViableTaskDto>? _selectedInstancesTasks;
        private IList<ViableTaskDto>? _selectedFoldersTasks;
        private IList<ViableTaskDto>? _selectedSetsTasks;
        private IList<ViableTaskDto>? _selectedDocumentsTasks;

        /// <summary>
        /// Stays null until Initialise or a delayed refresh has run.
        /// </summary>
        private IList<UserTaskDto>? _activeTasks;

        /// <summary>
        /// Pending delayed reload of both active and available tasks, replaced on each cancelled,
        /// failed or task-completed notification.
        /// </summary>
        private DelayedTask? _updateAllTasks;

        /// <summary>
        /// Guards the five available-task lists; GetTasks takes it before _activeTasksLock.
        /// </summary>
        private readonly AsyncReaderWriterLock _availableTasksLock = new AsyncReaderWriterLock();
        private readonly AsyncReaderWriterLock _activeTasksLock = new AsyncReaderWriterLock();

        public AvailableTaskManager(IAvailableTaskManageAggregateService ioc, AvailableTasksInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            _ioc.ApplicationMessenger.Register<NodeNavigatedMessage>(this, _input.ViewId, true, async n =>
            {
                if (_node != null && _node.Equals(n.Node))
                {
                    //The node has not changed, do not request task update
                    return;
                }

                _node = n.Node;
                // Navigation drops the selection, so the fetch below asks for tasks with a null
                // selection.
                _selectedItems = default;

                await UpdateAvailableTasks(n);
            });

            _ioc.ApplicationMessenger.Register<RowSelectionChangedMessage>(this, input.ViewId, true, async n =>
            {
                // While _selectedItems is null, `?.Any() == false` yields false, so the first
                // selection message is always processed, even an empty one. After that, an
                // empty-to-empty change is ignored.
                if (_selectedItems?.Any() == false && n.RowItems.Any() == false) 
                    return;

                var newLs = n.RowItems.GetTaskItems().ToList();
                // Except in both directions compares the lists as sets, so the same items in
                // another order or with duplicates count as unchanged. For example, old [A,B] and
                // new [B,A] give two empty differences, and the handler returns.
                if (_selectedItems != null && !_selectedItems.Except(newLs).Any() && !newLs.Except(_selectedItems).Any())
                    return;

                _selectedItems = newLs;
                Log.Debug($"{this}: Row selection change start");
                await UpdateAvailableTasks(n);
                Log.Debug($"{this}: Row selection change end");
            });

            _ioc.ApplicationMessenger.Register<UserTaskCompletedNotification>(this, true, async n =>
            {
                // Before Initialise, _activeTasks is null and the ?. calls do nothing, but the
                // available tasks are still refreshed below.
                using (await _activeTasksLock.WriterLockAsync())
                {
                    var activeTask = _activeTasks?.FirstOrDefault(i => i.UserTaskId == n.UserTask.UserTaskId);
                    if (activeTask != null)
                        _activeTasks?.Remove(activeTask);
                }

                await UpdateAvailableTasks(n);
            });

            _ioc.ApplicationMessenger.Register<UserTaskCreatedNotification>(this, true, async n =>
            {
                using (await _activeTasksLock.WriterLockAsync())
                {
                    var activeTask = _activeTasks?.FirstOrDefault(i => i.UserTaskId == n.UserTask.UserTaskId);
                    // Deduplicates by UserTaskId, so a repeated creation notification adds
                    // nothing.
                    if (activeTask == null)
                        _activeTasks?.Add(n.UserTask);
                }

                await UpdateAvailableTasks(n);
            });

            _ioc.ApplicationMessenger.Register<UserTaskCancelledNotification>(this, true, n =>
            {
                // Any earlier scheduled reload is cancelled and disposed, and a new one is
                // scheduled 500 ms later. It reloads active tasks first so the state built by
                // UpdateAvailableTasks includes them.
                _updateAllTasks?.Cancel();
                _updateAllTasks?.Dispose();

                _updateAllTasks = new DelayedTask(async ct =>
                {
                    await UpdateActiveTasks();
                    await UpdateAvailableTasks(n);
                }, TimeSpan.FromMilliseconds(500));
            });

            _ioc.ApplicationMessenger.Register<UserTaskFailedNotification>(this, true, n =>
            {
                // Same delayed reload as for a cancelled user task.
                _updateAllTasks?.Cancel();
                _updateAllTasks?.Dispose();

                _updateAllTasks = new DelayedTask(async ct =>
                {
                    await UpdateActiveTasks();
                    await UpdateAvailableTasks(n);
                }, TimeSpan.FromMilliseconds(500));
            });

            _ioc.ApplicationMessenger.Register<TaskCompletedNotification>(this, true, n =>
            {
                // Same delayed reload as for a cancelled user task.
                _updateAllTasks?.Cancel();
                _updateAllTasks?.Dispose();

                _updateAllTasks = new DelayedTask(async ct =>
                {
                    await UpdateActiveTasks();
                    await UpdateAvailableTasks(n);
                }, TimeSpan.FromMilliseconds(500));
            });

            _ioc.ApplicationMessenger.Register<UserTaskTransferredNotification>(this, true, async n =>
            {
                using (await _activeTasksLock.WriterLockAsync())
                {
                    // Moves one child task between cached user tasks. It first removes the child
                    // from the source user task if that task is cached.
                    var fromUserTask = _activeTasks?.FirstOrDefault(i => i.UserTaskId == n.FromUserTask.UserTaskId);
                    if (fromUserTask != null)
                    {
                        var childTask = fromUserTask.ChildTasks.FirstOrDefault(i => i.ChildTaskId == n.ChildTaskId);
                        if (childTask != null)
                            fromUserTask.ChildTasks.Remove(childTask);
                    }

                    var toUserTask = _activeTasks?.FirstOrDefault(i => i.UserTaskId == n.ToUserTask.UserTaskId);
                    // If the target user task is not cached, the notification's whole ToUserTask
                    // is added. Otherwise only the matching child taken from it is appended, and
                    // only when absent.
                    if (toUserTask == null)
                    {
                        _activeTasks?.Add(n.ToUserTask);
                    }
                    else
                    {
                        var childTask = toUserTask.ChildTasks.FirstOrDefault(i => i.ChildTaskId == n.ChildTaskId);
                        if (childTask == null)
                        {
                            var fromChildTask = n.ToUserTask.ChildTasks.FirstOrDefault(i => i.ChildTaskId == n.ChildTaskId);
                            if (fromChildTask != null)
                                toUserTask.ChildTasks.Add(fromChildTask);
                        }
                    }
                }

                await UpdateAvailableTasks(n);
            });

            //If the notification is not for the same view or the view doesn't contain the document or the folder, ignore
            _ioc.ApplicationMessenger.Register<ViewDocumentUpdatedNotification>(this, true, async n =>
            {
                if (n.ViewId != _input.ViewId)
                {
                    Log.Verbose($"{this}: Ignore notification {n} {n.ViewId} != {_input.ViewId}");
                    return;
                }

                // Reads the field once into a local, so the null check and the search use the same
                // list even if a selection message replaces the field in between.
                var selectedItems = _selectedItems;
                if (selectedItems == null)
                    return;

                // Refreshes only when a selected row matches both the instance id and the document
                // id.
                if (selectedItems.Any(i => i.InstanceId == n.InstanceId && i.ChildId == n.DocumentId))
                    await UpdateAvailableTasks(n);
            });

            _ioc.ApplicationMessenger.Register<ViewDocumentRemovedNotification>(this, true, async n =>
            {
                if (n.ViewId != _input.ViewId)
                {
                    Log.Verbose($"{this}: Ignore notification {n} {n.ViewId} != {_input.ViewId}");
                    return;
                }

                var selectedItems = _selectedItems;
                if (selectedItems == null)
                    return;

                if (selectedItems.Any(i => i.InstanceId == n.InstanceId && i.ChildId == n.DocumentId))
                    await UpdateAvailableTasks(n);
            });

            _ioc.ApplicationMessenger.Register<ViewFolderUpdatedNotification>(this, true, async n =>
            {
                if (n.ViewId != _input.ViewId)
                {
                    Log.Verbose($"{this}: Ignore notification {n} {n.ViewId} != {_input.ViewId}");
                    return;
                }

                var selectedItems = _selectedItems;
                if (selectedItems == null)
                    return;

                // Folder notifications match ChildId against FolderId instead of DocumentId.
                if (selectedItems.Any(i => i.InstanceId == n.InstanceId && i.ChildId == n.FolderId))
                    await UpdateAvailableTasks(n);
            });

            _ioc.ApplicationMessenger.Register<ViewFolderRemovedNotification>(this, true, async n =>
            {
                if (n.ViewId != _input.ViewId)
                {
                    Log.Verbose($"{this}: Ignore notification {n} {n.ViewId} != {_input.ViewId}");
                    return;
                }

                var selectedItems = _selectedItems;
                if (selectedItems == null)
                    return;

                if (selectedItems.Any(i => i.InstanceId == n.InstanceId && i.ChildId == n.FolderId))
                    await UpdateAvailableTasks(n);
            });
        }

        public async Task Initialise()
        {
            // Only the active tasks are loaded here; available tasks are first fetched when a
            // navigation or selection message arrives.
            await Task.WhenAll(
                UpdateActiveTasks()
            );
        }

        public async Task<AvailableTaskState> GetTasks(CancellationToken cancellationToken)
        {
            try
            {
                Log.Debug($"{this}: GetTasks");
                // Holding both reader locks means no write to either group is in progress while
                // the state is built. The locks are taken in the order available, then active.
                using (await _availableTasksLock.ReaderLockAsync(cancellationToken))
                using (await _activeTasksLock.ReaderLockAsync(cancellationToken))
                {
                    return GetAvailableTaskState();
                }
            }
            finally
            {
                Log.Debug($"{this}: GetTasks complete");
            }
        }

        private async Task UpdateAvailableTasks(object notification)
        {
            try
            {
                Log.Debug($"{this}: Update available tasks {notification}");
                // The writer lock serialises fetches, so overlapping notifications run one after
                // another, each sending its own changed message.
                using (await _availableTasksLock.WriterLockAsync(_input.CancellationToken))
                {
                    try
                    {
                        // Passes the current selection, which is null after a navigation.
                        var response = await _ioc.GetAvailableTasksUow.Invoke(new GetAvailableTasksUowInput(
                            _input.ViewId,
                            _selectedItems,
                            _input.Connection,
                            _input.CancellationToken)).Run();

                        _currentPathTasks = response.CurrentPathTasks;
                        _selectedDocumentsTasks = response.SelectedDocumentsTasks;
                        _selectedInstancesTasks = response.SelectedInstancesTasks;
                        _selectedFoldersTasks = response.SelectedFoldersTasks;
                        _selectedSetsTasks = response.SelectedSetsTasks;

                        var state = GetAvailableTaskState();

                        // The message goes only to this view and carries the notification that
                        // triggered the refresh.
                        _ioc.ApplicationMessenger.Send(new AvailableTasksChangedMessage(notification, state), _input.ViewId);
                    }
                    catch (WebApiFaultException<WorkflowNotFoundFault> e)
                    {
                        // Clears the lists taken from the last response, and does nothing for
                        // lists that are still null. No changed message is sent in this case.
                        _currentPathTasks?.Clear();
                        _selectedDocumentsTasks?.Clear();
                        _selectedInstancesTasks?.Clear();
                        _selectedFoldersTasks?.Clear();
                        _selectedSetsTasks?.Clear();
                        Log.Warning($"{this}: Failed to get available tasks");
                        Log.Error(e.ToString());
                    }
                    catch (WebApiFaultException<ViewNotFoundFault> e)
                    {
                        // Other exceptions are not caught here. They leave the handler after the
                        // finally block logs.
                        await _ioc.ViewNotFoundExceptionHandler.HandleException(e);
                    }
                }
            }
            finally
            {
                Log.Debug($"{this}: Update available tasks complete {notification}");
            }
        }

        private async Task UpdateActiveTasks()
        {
            try
            {
                Log.Debug($"{this}: Update active tasks");
                using (await _activeTasksLock.WriterLockAsync(_input.CancellationToken))
                {
                    var response = await _ioc.GetActiveTasksUow
                        .Invoke(new GetActiveTasksUowInput(_input.Connection, _input.CancellationToken))
                        .Run();
                    // Replaces the whole list, which discards edits made by the created, completed
                    // and transferred handlers since the last load.
                    _activeTasks = response.ActiveTasks;
                }
            }
            finally
            {
                Log.Debug($"{this}: Update active tasks completed");
            }
        }

        /// <summary>
        /// Assigns the current list instances rather than copies, so later Add, Remove or Clear
        /// calls on those lists show in a state already handed out.
        /// </summary>
        private AvailableTaskState GetAvailableTaskState() => new AvailableTaskState
        {
            SelectedItems = _selectedItems,
            ActiveTasks = _activeTasks,
            CurrentPathTasks = _currentPathTasks,
            SelectedDocumentsTasks = _selectedDocumentsTasks,
            SelectedFoldersTasks = _selectedFoldersTasks,
            SelectedInstancesTasks = _selectedInstancesTasks,
            SelectedSetsTasks = _selectedSetsTasks,
        };

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unregisters this recipient from the messenger, so none of the constructor's
                // handlers run after disposal.
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }
    }

    /// <summary>
    /// Notification when the buttons states have changed
    /// </summary>
    public class AvailableTasksChangedMessage
    {
        /// <summary>
        /// The notification that caused the buttons states change
        /// </summary>
        public object InnerNotification { get; }

        /// <summary>
        /// The updated state
        /// </summary>
        public AvailableTaskState State { get; }

        public AvailableTasksChangedMessage(object innerNotification, AvailableTaskState state)
        {
            // Both arguments are required; a null throws ArgumentNullException.
            InnerNotification = innerNotification ?? throw new ArgumentNullException(nameof(innerNotification));
            State = state ?? throw new ArgumentNullException(nameof(state));
        }
    }
}
