/*
 * Holds the child tasks of one checkin user task and keeps that list in step with messenger
 * notifications. The constructor subscribes four handlers. Updates keyed by view and user task
 * trigger a replay of stored notifications, while progress, child-added and completion
 * notifications keyed by a private id change ChildTasks. Initialise builds one child view model
 * per child task, each with an overview action made by CreateOverviewAction, and then starts the
 * replay. Every change runs under one async writer lock, list additions and removals go through
 * the dispatcher, and Dispose unregisters the subscriptions.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Application;
using System.Collections.ObjectModel;
using System.Threading;
using Nito.AsyncEx;
using Serilog;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Input for a view model
    /// </summary>
    class CheckinDocumentUserTaskOverviewViewModelInput
    {
        /// <summary>
        /// Usertask
        /// </summary>
        public UserTaskDto UserTask { get; }

        /// <summary>
        /// View Id
        /// </summary>
        public Guid ViewId { get; }

        /// <summary>
        /// WebAPI connection
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Abort token.
        /// </summary>
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="userTask">Usertask</param>
        /// <param name="viewId">ID of view rendering this usertask</param>
        /// <param name="connection">WebAPI connection</param>
        /// <param name="cancellationToken">Abort token.</param>
        public CheckinDocumentUserTaskOverviewViewModelInput(
            UserTaskDto userTask,
            Guid viewId,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            // An empty Guid is rejected as if it were null, because ViewId becomes part of the
            // messenger key and of every ActionInformation built from this input.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            UserTask = userTask ?? throw new ArgumentNullException(nameof(userTask));
            ViewId = viewId;
            // Connection and CancellationToken are handed on to every overview action created for
            // this user task.
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    /// <summary>
    /// Overview of the child tasks of a checkin usertask
    /// </summary>
    [IocType]
    class CheckinDocumentUserTaskOverviewViewModel :
        AbstractViewModel,
        ICheckinDocumentUserTaskOverviewViewModel,
        IDisposable

    {
        /* Fields */
        private readonly ICheckinDocumentUserTaskOverviewViewModelAggregateService _ioc;
        private readonly CheckinDocumentUserTaskOverviewViewModelInput _input;
        /// <summary>
        /// Initialise, the replay and all three notification handlers take the writer side of this
        /// single lock, so they never interleave, even across their awaits.
        /// </summary>
        private readonly AsyncReaderWriterLock _taskLock = new AsyncReaderWriterLock();

        /// <summary>
        /// A per-instance key for the progress, child-added and completion subscriptions;
        /// UpdateUnprocessedMessages resends stored notifications to this same key.
        /// </summary>
        private Guid _localId = Guid.NewGuid();

        /* Properties */
        /// <summary>
        /// Child tasks of the usertask
        /// </summary>
        public ObservableCollection<IChildTaskViewModel> ChildTasks { get; } = new ObservableCollection<IChildTaskViewModel>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ioc">IOC</param>
        /// <param name="input">Input</param>
        public CheckinDocumentUserTaskOverviewViewModel(
            ICheckinDocumentUserTaskOverviewViewModelAggregateService ioc,
            CheckinDocumentUserTaskOverviewViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The handler ignores the message content and only starts a replay of stored
            // notifications. Its task is discarded, so nothing awaits it.
            _ioc.ApplicationMessenger.Register<UserTaskUpdatedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), true, n =>
            {
                _ = UpdateUnprocessedMessages();
            });

            // These three subscriptions are keyed by _localId rather than by view and user task,
            // which is the key the replay sends to.
            _ioc.ApplicationMessenger.Register<TaskProgressedNotification>(this, _localId, true, n =>
            {
                _ = TaskProgressed(n);
            });

            _ioc.ApplicationMessenger.Register<UserTaskChildAddedNotification>(this, _localId, true, n =>
            {
                _ = UserTaskChildAdded(n);
            });

            _ioc.ApplicationMessenger.Register<TaskCompletedNotification>(this, _localId, true, n =>
            {
                _ = TaskCompleted(n);
            });
        }

        /// <summary>
        /// Show the tasks in the view
        /// </summary>
        /// <returns>Task</returns>
        public async Task Initialise()
        {
            // OperationStarted and OperationEnded bracket the whole build, including failures,
            // through the finally block.
            OperationStarted();

            try
            {
                // Holding the writer lock for the whole build makes notifications that arrive
                // meanwhile wait until every child has been added.
                using (var readerLockUsed = await _taskLock.WriterLockAsync())
                {
                    // Iterate through the child tasks
                    foreach (var childTask in _input.UserTask.ChildTasks)
                    {
                        // The runtime type name of the child's CurrentActionIdentifier later
                        // selects which overview view model is created.
                        var actionInformation = new ActionInformation(
                                   _input.ViewId,
                                   _input.UserTask.UserTaskId,
                                   childTask.CurrentActionIdentifier,
                                   childTask.CurrentActionType,
                                   childTask.CanCancel);

                        // ChildTaskId in this item is the value every handler later matches
                        // notifications against.
                        var actionTaskItem = new ActionTaskItem(
                            childTask.InstanceId,
                            childTask.ChildId,
                            childTask.ChildName,
                            childTask.ChildTaskId,
                            childTask.ChildType.ToObjectType());

                        // Each action is created and started before its child view model is added,
                        // one child at a time in the order of UserTask.ChildTasks.
                        var action = await CreateOverviewAction(actionInformation, actionTaskItem);

                        // The Add is marshalled through the dispatcher and awaited, so the list
                        // holds this child before the next one is processed.
                        await _dispatcherProvider.InvokeAsync(() => ChildTasks.Add(_ioc.CreateChildTaskViewModel(new ChildTaskViewModelInput(childTask, action))), 
                            cancellationToken: _input.CancellationToken);
                    }

                    // The replay is started while the writer lock is still held. It needs the same
                    // lock, so it can only proceed after Initialise releases it, and it is not
                    // awaited.
                    _ = UpdateUnprocessedMessages();
                }
            }
            catch (Exception ex)
            {
                Log.Warning($"{this}: Could not initialise {_input.UserTask.UserTaskId}");
                Log.Error(ex.ToString());
                // Unlike the notification handlers, Initialise rethrows after logging, so its
                // caller sees the failure.
                throw;
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Fetches the notifications stored for this user task by the view's message manager and
        /// resends each one to _localId, in the order returned. The handlers they reach take the
        /// same lock, so their work cannot run while the replay holds it. An empty result does
        /// nothing.
        /// </summary>
        private async Task UpdateUnprocessedMessages()
        {
            using (var taskLockUsed = await _taskLock.WriterLockAsync(_input.CancellationToken))
            {
                var messages = await _ioc.ViewManager.GetUserTaskMessageManager(_input.ViewId).GetUserTaskUpdateNotifications(_input.UserTask.UserTaskId);

                // Reprocess any that we missed (most scenarios will result in 0 messages)
                if (messages.Any())
                {
                    Log.Debug($"{this}: '{_input.UserTask.UserTaskId}' There are {messages.Count()} messages to process");
                    foreach (var item in messages)
                    {
                        // We want to use the receiving view as the local Id as we need to process whatever we received too
                        _ioc.ApplicationMessenger.SendNonGeneric(item, _localId);
                    }
                }
            }
        }

        /// <summary>
        /// Swaps a child's overview action for one built from the notification's new action and
        /// announces the change. Notifications for another user task return early, before
        /// OperationStarted is called. A child no longer in the list, for example one already
        /// removed by TaskCompleted, is logged and skipped. The null check throws inside a
        /// discarded task.
        /// </summary>
        private async Task TaskProgressed(TaskProgressedNotification notification)
        {
            // Null value protection
            if (notification == null)
            {
                throw new ArgumentNullException(nameof(notification));
            }

            if (_input.UserTask.UserTaskId != notification.UserTaskId)
            {
                Log.Verbose($"{this}: {nameof(TaskProgressed)} {notification.ChildTaskId} - user task should be {_input.UserTask.UserTaskId}.");
                return;
            }

            OperationStarted();
            try
            {
                Log.Debug($"{this}: {nameof(TaskProgressed)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} {notification.ActionIdentifier}");

                using (var readerLockUsed = await _taskLock.WriterLockAsync())
                {
                    // Children are matched by ChildTaskId, and the first match wins.
                    var childTask = ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);
                    if (childTask == null)
                    {
                        Log.Debug($"{this}: {nameof(TaskProgressed)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} - not found");
                        return;
                    }

                    var actionInformation = new ActionInformation(
                        _input.ViewId,
                        _input.UserTask.UserTaskId,
                        notification.ActionIdentifier,
                        notification.ActionType,
                        notification.CanCancel);

                    // The existing ActionTaskItem is reused; only the action information changes.
                    var action = await CreateOverviewAction(actionInformation, childTask.Action.ActionTaskItem);

                    // The property is assigned directly, not through the dispatcher as list
                    // changes are.
                    childTask.Action = action;

                    Log.Debug($"{this}: {nameof(TaskProgressed)} {nameof(ChildTaskProgressedMessage)} {notification.ChildTaskId} {notification.ActionIdentifier}");

                    // Listeners are addressed by view and user task, the same key shape the
                    // constructor uses for UserTaskUpdatedMessage.
                    _ioc.ApplicationMessenger.Send(new ChildTaskProgressedMessage(childTask), (_input.ViewId, notification.UserTaskId));
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed here, and the finally block still balances
                // OperationStarted.
                Log.Warning($"{this}: {nameof(TaskProgressed)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} failed");
                Log.Error(ex.ToString());
            }
            finally
            {
                Log.Debug($"{this}: {nameof(TaskProgressed)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} complete");
                OperationEnded();
            }
        }

        /// <summary>
        /// User task detials updated.
        /// </summary>
        /// <param name="notification">Notification</param>
        /// <returns>Task</returns>
        public async Task UserTaskChildAdded(UserTaskChildAddedNotification notification)
        {
            // Null value protection
            if (notification == null)
            {
                throw new ArgumentNullException(nameof(notification));
            }

            // The filter uses the user task inside the notification, not a separate id field.
            if (_input.UserTask.UserTaskId != notification.UserTask.UserTaskId)
            {
                Log.Verbose($"{this}: {nameof(UserTaskChildAdded)} {notification.UserTask.UserTaskId} - user task should be {_input.UserTask.UserTaskId}.");
                return;
            }

            OperationStarted();

            try
            {
                Log.Debug($"{this}: {nameof(UserTaskChildAdded)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.AddedChildTaskId}");

                using (var readerLockUsed = await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    // A child that is already listed is skipped, so a repeated or replayed add
                    // does nothing; the early return still runs the finally block.
                    if (ChildTasks.Any(task => task.Action.ActionTaskItem.ChildTaskId == notification.AddedChildTaskId))
                    {
                        return;
                    }

                    // First throws if the notification's snapshot lacks the added id; the catch
                    // below logs that exception.
                    var childTask = notification.UserTask.ChildTasks.First(task => task.ChildTaskId.Equals(notification.AddedChildTaskId));

                    var actionInformation = new ActionInformation(
                        _input.ViewId,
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

                    var action = await CreateOverviewAction(actionInformation, actionTaskItem);

                    // As in Initialise, the Add goes through the dispatcher and is awaited before
                    // the message is sent.
                    await _dispatcherProvider.InvokeAsync(() => ChildTasks.Add(_ioc.CreateChildTaskViewModel(new ChildTaskViewModelInput(childTask, action))),
                       cancellationToken: _input.CancellationToken);

                    // The added child is looked up again by id after the UI add.
                    var addedTask = ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification.AddedChildTaskId);

                    Log.Debug($"{this}: {nameof(UserTaskChildAdded)} {nameof(ChildTaskAddedMessage)} {notification.AddedChildTaskId}");
                    // The message carries the instance found by the lookup just above.
                    _ioc.ApplicationMessenger.Send(new ChildTaskAddedMessage(addedTask), (_input.ViewId, notification.UserTask.UserTaskId));
                }
            }
            catch (Exception ex)
            {
                Log.Warning($"{this}: {nameof(UserTaskChildAdded)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.AddedChildTaskId} failed");
                Log.Error(ex.ToString());
            }
            finally
            {
                Log.Debug($"{this}: {nameof(UserTaskChildAdded)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.AddedChildTaskId} complete");
                OperationEnded();
            }
        }

        /// <summary>
        /// Removes the matching child and broadcasts its id through ChildTaskRemovedMessage.
        /// Notifications for another user task, or for a child not listed, are ignored, so a
        /// duplicate completion does nothing.
        /// </summary>
        private async Task TaskCompleted(TaskCompletedNotification notification)
        {
            // Null value protection
            if (notification == null)
            {
                throw new ArgumentNullException(nameof(notification));
            }

            if (_input.UserTask.UserTaskId != notification.UserTaskId)
            {
                Log.Verbose($"{this}: {nameof(TaskCompleted)} {notification.ChildTaskId} - user task should be {_input.UserTask.UserTaskId}.");
                return;
            }

            OperationStarted();

            try
            {
                using (var readerLockUsed = await _taskLock.WriterLockAsync())
                {
                    var childTask = ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);
                    if (childTask == null)
                    {
                        Log.Debug($"{this}: {nameof(TaskCompleted)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} - not found");
                        return;
                    }

                    // The removal is awaited before the message is sent, so receivers find the
                    // list already updated.
                    await _dispatcherProvider.InvokeAsync(() => ChildTasks.Remove(childTask), cancellationToken: _input.CancellationToken);

                    _ioc.ApplicationMessenger.Send(new ChildTaskRemovedMessage(notification.ChildTaskId), (_input.ViewId, notification.UserTaskId));
                }
            }
            catch (Exception ex)
            {
                Log.Warning($"{this}: {nameof(TaskCompleted)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} failed");
                Log.Error(ex.ToString());
            }
            finally
            {
                Log.Debug($"{this}: {nameof(TaskCompleted)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} complete");
                OperationEnded();
            }
        }

        /// <summary>
        /// Create the concrete action view model
        /// </summary>
        /// <param name="actionInformation">Action information</param>
        /// <param name="actionTaskItem">Action task item</param>
        /// <returns>Action view model</returns>
        private async Task<IOverviewActionViewModel> CreateOverviewAction(ActionInformation actionInformation, ActionTaskItem actionTaskItem)
        {
            // Parameter protection
            if (actionInformation is null)
            {
                throw new ArgumentNullException(nameof(actionInformation));
            }

            if (actionTaskItem is null)
            {
                throw new ArgumentNullException(nameof(actionTaskItem));
            }

            // Every action for this user task shares one connection and one cancellation token.
            var actionInput = new OverviewActionViewModelInput(
                actionInformation,
                actionTaskItem,
                _input.Connection,
                _input.CancellationToken);

            // The view model is resolved by an IocKey equal to the runtime type name of
            // ActionIdentifier. For example, an identifier of type PostCheckinActionIdentifier
            // matches the class registered with that key. Resolution runs on the dispatcher.
            var action = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateOverviewActionViewModel(
                actionInput,
                new IocKey(actionInformation.ActionIdentifier.GetType().Name)).ResolvedType,
                cancellationToken: _input.CancellationToken);

            // When no registration resolves for that key, a default overview view model is created
            // instead.
            if (action == null)
            {
                // If we can't get the action then use the default: "This task cannot display additional information"
                action = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateDefaultOverviewActionViewModel(actionInput), cancellationToken: _input.CancellationToken);
            }

            // Initialise is started but not awaited, so the action is returned while its
            // initialisation may still be running.
            action.Initialise();

            return action;
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize follows the standard dispose pattern, so the runtime never calls a
            // finalizer for this instance.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unregistering by recipient removes the subscriptions made in the constructor.
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }
    }
}
