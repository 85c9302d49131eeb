/*
 * Keeps an observable list of child-task rows for one user task and updates it from messenger
 * notifications. Initialise builds one row per child from the user task snapshot, then replays
 * stored update notifications under a per-instance Guid so that the progressed, child-added and
 * completed handlers apply them. Each handler first drops notifications for other user tasks. It
 * then holds the shared writer lock while it swaps, adds or removes a row and sends a matching
 * child-task message keyed by view and user task. Rows and their action view models are created
 * through the dispatcher, and Dispose removes the messenger registrations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Nito.AsyncEx;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    [IocType]
    internal class CheckOutDocumentUserTaskOverviewViewModel : AbstractViewModel, ICheckOutDocumentUserTaskOverviewViewModel
    {
        private readonly ICheckOutDocumentUserTaskOverviewViewModelAggregateService _ioc;
        private readonly CheckOutDocumentUserTaskOverviewViewModelInput _input;
        /// <summary>
        /// Serialises Initialise, the replay and the three stream handlers so that no two of them
        /// change ChildTasks or a row's Action at the same time; every holder takes the writer
        /// side.
        /// </summary>
        private readonly AsyncReaderWriterLock _taskLock = new AsyncReaderWriterLock();
        /// <summary>
        /// A new Guid for each instance; the three stream handlers are registered under it and the
        /// replay sends under it, so replayed notifications travel under a token no other instance
        /// uses.
        /// </summary>
        private Guid _localId = Guid.NewGuid();
        /// <summary>
        /// Bound by the view and changed only inside dispatcher calls; rows are found by the
        /// ChildTaskId of each row's action task item.
        /// </summary>
        public ObservableCollection<IChildTaskViewModel> ChildTasks { get; } = new ObservableCollection<IChildTaskViewModel>();


        public CheckOutDocumentUserTaskOverviewViewModel(ICheckOutDocumentUserTaskOverviewViewModelAggregateService ioc, CheckOutDocumentUserTaskOverviewViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // This message carries no data used here; it triggers a fresh read of the stored
            // notifications, which are then replayed through the handlers below.
            _ioc.ApplicationMessenger.Register<UserTaskUpdatedMessage>(this,
                (_input.ViewId, _input.UserTask.UserTaskId),
                true, n => { UpdateUnprocessedMessages(); });

            // The handler's returned task is not awaited by the messenger callback, so the handler
            // runs until it waits on _taskLock and then continues later.
            _ioc.ApplicationMessenger.Register<TaskProgressedNotification>(this, _localId, true, n => { TaskProgressed(n); });
            _ioc.ApplicationMessenger.Register<UserTaskChildAddedNotification>(this, _localId, true, n => { UserTaskChildAdded(n); });
            _ioc.ApplicationMessenger.Register<TaskCompletedNotification>(this, _localId, true, n => { TaskCompleted(n); });
        }

        #region View notification
        /// <summary>
        /// Adds one row per child in the snapshot, in snapshot order; with no children the list
        /// stays empty and only the replay is queued. Unlike the stream handlers, failures here are
        /// logged and rethrown.
        /// </summary>
        public async Task Initialise()
        {
            OperationStarted();

            try
            {
                Log.Debug($"{this}: Start initialisation for '{_input.UserTask.UserTaskId}'");
                // ReSharper disable once UseAwaitUsing
                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    foreach (var childTask in _input.UserTask.ChildTasks)
                    {
                        // NOTE this is just to set the initial overview action before messages are processed
                        var actionInformation = new ActionInformation(_input.ViewId,
                            _input.UserTask.UserTaskId,
                            childTask.CurrentActionIdentifier,
                            childTask.CurrentActionType,
                            childTask.CanCancel);

                        var actionTaskItem = new ActionTaskItem(
                            childTask.InstanceId,
                            childTask.ChildId,
                            childTask.ChildName,
                            childTask.ChildTaskId,
                            childTask.ChildType.ToObjectType());

                        // The action view model is built before the dispatcher call that adds the
                        // row, so a row never appears without its action.
                        var action = await CreateOverviewAction(actionInformation, actionTaskItem);

                        // Collection changes go through the dispatcher because a bound
                        // ObservableCollection must change on the thread that owns it.
                        await _dispatcherProvider.InvokeAsync(() =>
                            {
                                ChildTasks.Add(_ioc.CreateChildTaskViewModel(new ChildTaskViewModelInput(childTask, action)));
                            },
                            DispatcherPriority.Normal,
                            _input.CancellationToken);
                    }

                    // Not awaited: the lock is not reentrant, so this call waits until the using
                    // block above releases the writer lock, and the replay then runs after every
                    // snapshot row exists.
                    UpdateUnprocessedMessages();
                }
            }
            catch (Exception exception)
            {
                Log.Warning($"{this}: Could not initialise {_input.UserTask.UserTaskId}");
                Log.Error(exception.ToString());
                // Rethrown so the caller sees the failure; OperationEnded still runs in finally.
                throw;
            }
            finally
            {
                Log.Debug($"{this}: End initialisation for '{_input.UserTask.UserTaskId}'");
                OperationEnded();
            }
        }

        /// <summary>
        /// This method will wait for the lock and fetch the current messages
        /// This is for the window where the user task view is initialised but the messages are not processed yet
        /// Once the lock is released after this message is processed, the regular update events will be active
        /// </summary>
        private async Task UpdateUnprocessedMessages()
        {
            // Taking the writer lock means the replay starts only after Initialise, or any handler
            // that is running, has finished with the rows.
            using (await _taskLock.WriterLockAsync(_input.CancellationToken))
            {
                // Reads the notifications the view's message manager holds for this user task.
                // Each one is re-sent under _localId, and the handler registered for its type
                // under that token picks it up.
                var notifications = await _ioc.ViewManager.GetUserTaskMessageManager(_input.ViewId).GetUserTaskUpdateNotifications(_input.UserTask.UserTaskId);

                if (notifications.Any())
                {
                    Log.Debug($"{this}: '{_input.UserTask.UserTaskId}' There are {notifications.Count()} messages to process");

                    foreach (var notification in notifications)
                    {
                        // Each handler reached here waits on the same writer lock, so it applies
                        // its change only after this method releases the lock, in the order sent.
                        _ioc.ApplicationMessenger.SendNonGeneric(notification, _localId);
                    }
                }

            }
        }

        #endregion

        #region Stream Events        

        /// <summary>
        /// React to a <see cref="TaskProgressedNotification"/> notification: Replace action with new overview.
        /// </summary>
        /// <seealso cref="IOverviewActionViewModel"/>
        private async Task TaskProgressed(TaskProgressedNotification notification)
        {
            if (notification == null) throw new ArgumentNullException(nameof(notification));

            // messages are posted to any overviews open on this view
            // this check needs to ensure that this overview is the correct one
            if (_input.UserTask.UserTaskId != notification.UserTaskId)
            {
                Log.Verbose($"{this}: {nameof(TaskProgressed)} {notification.ChildTaskId} - user task should be {_input.UserTask.UserTaskId}.");
                return;
            }

            // OperationStarted is paired with OperationEnded in finally; the early return above
            // for another user task skips both.
            OperationStarted();

            try
            {
                Log.Debug($"{this}: {nameof(TaskProgressed)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} {notification.ActionIdentifier}");

                // this suspends updates until this process has finished - it is only breifly locked here
                // ReSharper disable once UseAwaitUsing
                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    // Matching is by ChildTaskId alone; a notification for a child that has no row
                    // yet is logged and dropped.
                    var childTask = ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);
                    if (childTask == null)
                    {
                        Log.Debug($"{this}: {nameof(TaskProgressed)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} - not found");
                        return;
                    }

                    var actionInformation = new ActionInformation(_input.ViewId,
                        _input.UserTask.UserTaskId,
                        notification.ActionIdentifier,
                        notification.ActionType,
                        notification.CanCancel);

                    // The row's existing ActionTaskItem is reused, so only the action identifier,
                    // type and cancel flag change; the row stays in the collection and its Action
                    // is replaced.
                    var action = await CreateOverviewAction(actionInformation, childTask.Action.ActionTaskItem);
                    childTask.Action = action;

                    Log.Debug($"{this}: {nameof(TaskProgressed)} {nameof(ChildTaskProgressedMessage)} {notification.ChildTaskId} {notification.ActionIdentifier}");
                    // Sent only after the swap, keyed by the same (view id, user task id) pair
                    // that this view model uses to register for UserTaskUpdatedMessage.
                    _ioc.ApplicationMessenger.Send(new ChildTaskProgressedMessage(childTask), (_input.ViewId, notification.UserTaskId));
                }
            }
            catch (Exception exception)
            {
                // Failures, including a cancelled wait for the lock, are logged and not rethrown,
                // so the handler's task completes and later notifications are still handled.
                Log.Warning($"{this}: {nameof(TaskProgressed)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} failed");
                Log.Error(exception.ToString());
            }
            finally
            {
                Log.Debug($"{this}: {nameof(TaskProgressed)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} complete");
                OperationEnded();
            }
        }

        /// <summary>
        /// React to a <see cref="UserTaskChildAddedNotification"/> notification: Add new ChildTask with new overview.
        /// </summary>
        public async Task UserTaskChildAdded(UserTaskChildAddedNotification notification)
        {
            if (notification == null) throw new ArgumentNullException(nameof(notification));

            // messages are posted to any overviews open on this view
            // this check needs to ensure that this overview is the correct one
            if (_input.UserTask.UserTaskId != notification.UserTask.UserTaskId)
            {
                Log.Verbose($"{this}: {nameof(UserTaskChildAdded)} {notification.UserTask.UserTaskId} - user task should be {_input.UserTask.UserTaskId}.");
                return;
            }
            OperationStarted();

            try
            {
                Log.Debug($"{this}: {nameof(UserTaskChildAdded)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.AddedChildTaskId}");

                // this suspends updates until this process has finished - it is only breifly locked here
                // ReSharper disable once UseAwaitUsing
                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    // Duplicate guard: a child already listed, whether from the Initialise
                    // snapshot or an earlier replay, is skipped, so the same added notification
                    // seen twice yields one row.
                    if (ChildTasks.Any(task => task.Action.ActionTaskItem.ChildTaskId == notification.AddedChildTaskId))
                    {
                        return;
                    }

                    // First throws if the notification's user task has no child with the added id;
                    // the catch below logs it and nothing is added.
                    var childTask = notification.UserTask.ChildTasks.First(task => task.ChildTaskId.Equals(notification.AddedChildTaskId));

                    var actionInformation = new ActionInformation(_input.ViewId,
                       _input.UserTask.UserTaskId,
                       childTask.CurrentActionIdentifier,
                       childTask.CurrentActionType,
                       childTask.CanCancel);

                    // Built from the notification's copy of the child, the same way Initialise
                    // builds it from the snapshot.
                    var actionTaskItem = new ActionTaskItem(
                        childTask.InstanceId,
                        childTask.ChildId,
                        childTask.ChildName,
                        childTask.ChildTaskId,
                        childTask.ChildType.ToObjectType());

                    var action = await CreateOverviewAction(actionInformation, actionTaskItem);

                    await _dispatcherProvider.InvokeAsync(() =>
                        {
                            ChildTasks.Add(_ioc.CreateChildTaskViewModel(new ChildTaskViewModelInput(childTask, action)));
                        },
                        DispatcherPriority.Normal,
                        _input.CancellationToken);

                    // This is looked up after the add; a child already present is skipped above,
                    // so it finds the row just added.
                    var childTaskAdded = ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification.AddedChildTaskId);
                    Log.Debug($"{this}: {nameof(UserTaskChildAdded)} {nameof(ChildTaskAddedMessage)} {notification.AddedChildTaskId}");
                    // Sends the row view model itself, keyed by view and user task, after it is in
                    // the collection.
                    _ioc.ApplicationMessenger.Send(new ChildTaskAddedMessage(childTaskAdded), (_input.ViewId, notification.UserTask.UserTaskId));
                }
            }
            catch (Exception exception)
            {
                Log.Warning($"{this}: {nameof(UserTaskChildAdded)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.AddedChildTaskId} failed");
                Log.Error(exception.ToString());
            }
            finally
            {
                Log.Debug($"{this}: {nameof(UserTaskChildAdded)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.AddedChildTaskId} complete");
                OperationEnded();
            }
        }

        /// <summary>
        /// React to a <see cref="TaskCompletedNotification"/> notification: Remove child task.
        /// </summary>
        private async Task TaskCompleted(TaskCompletedNotification notification)
        {
            if (notification == null) throw new ArgumentNullException(nameof(notification));

            // messages are posted to any overviews open on this view
            // this check needs to ensure that this overview is the correct one
            if (_input.UserTask.UserTaskId != notification.UserTaskId)
            {
                Log.Verbose($"{this}: {nameof(TaskCompleted)} {notification.ChildTaskId} - user task should be {_input.UserTask.UserTaskId}.");
                return;
            }

            OperationStarted();

            try
            {
                Log.Debug($"{this}: {nameof(TaskCompleted)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId}");

                // this suspends updates until this process has finished - it is only breifly locked here
                // ReSharper disable once UseAwaitUsing
                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    // As in TaskProgressed, an unknown child id is logged and ignored, so a
                    // repeated completion removes nothing the second time.
                    var childTask = ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);
                    if (childTask == null)
                    {
                        Log.Debug($"{this}: {nameof(TaskCompleted)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} - not found");
                        return;
                    }

                    // The removal runs on the dispatcher; the message below carries only the id
                    // because the row is no longer in the list.
                    await _dispatcherProvider.InvokeAsync(() =>
                        {
                            return ChildTasks.Remove(childTask);
                        },
                        DispatcherPriority.Normal,
                        _input.CancellationToken);

                    Log.Debug($"{this}: {nameof(TaskCompleted)} {nameof(ChildTaskRemovedMessage)} {notification.ChildTaskId}");
                    _ioc.ApplicationMessenger.Send(new ChildTaskRemovedMessage(notification.ChildTaskId), (_input.ViewId, notification.UserTaskId));
                }
            }
            catch (Exception exception)
            {
                Log.Warning($"{this}: {nameof(TaskCompleted)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} failed");
                Log.Error(exception.ToString());
            }
            finally
            {
                Log.Debug($"{this}: {nameof(TaskCompleted)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} complete");
                OperationEnded();
            }
        }
        #endregion


        #region Helper 

        /// <summary>
        /// Create the actions overview with fallback.
        /// </summary>
        private async Task<IOverviewActionViewModel> CreateOverviewAction(ActionInformation actionInformation, ActionTaskItem actionTaskItem)
        {
            if (actionInformation == null)
                throw new ArgumentNullException(nameof(actionInformation));
            if (actionTaskItem == null)
                throw new ArgumentNullException(nameof(actionTaskItem));

            Log.Debug($"{this}: Trying to create overview action for {actionInformation.ActionIdentifier}");

            // The keyed attempt and the fallback share one input object, so both see the same
            // action information, task item, connection and token.
            var actionInput = new OverviewActionViewModelInput(actionInformation, actionTaskItem, _input.Connection, _input.CancellationToken);

            var actionView = await _dispatcherProvider.InvokeAsync(() =>
            {
                // The IoC key is the runtime type name of the action identifier: an identifier
                // whose class is named X looks up the registration keyed "X". A null ResolvedType
                // leads to the default view model below.
                return _ioc.CreateOverviewActionViewModel(actionInput, new IocKey(actionInformation.ActionIdentifier.GetType().Name)).ResolvedType;
            },
            DispatcherPriority.Normal,
            _input.CancellationToken);

            // fallback
            if (actionView == null)
            {
                Log.Debug($"{this}: Fallback to create default for {actionInformation.ActionIdentifier}");

                var defaultActionView = await _dispatcherProvider.InvokeAsync(() =>
                {
                    return _ioc.CreateDefaultOverviewActionViewModel(actionInput);
                },
                DispatcherPriority.Normal,
                _input.CancellationToken);

                actionView = defaultActionView;
            }

            // The keyed and default view models are both initialised here, so callers always
            // receive an initialised action.
            actionView.Initialise();
            return actionView;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Standard dispose pattern; there is no finalizer in this class, and SuppressFinalize
        /// covers any finalizer in a derived type.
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
                // Unregisters this instance, the recipient passed to all four Register calls in
                // the constructor, so notifications stop reaching a disposed overview.
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }
        #endregion
    }
}
