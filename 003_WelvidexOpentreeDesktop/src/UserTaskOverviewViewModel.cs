/*
 * Keeps a list of child task view models for one user task and keeps it in step with task
 * notifications from the application messenger. Initialise fills ChildTasks from the user task's
 * child tasks, building an overview action for each. The constructor subscribes to update messages
 * addressed by view and user task id. Each update replays pending notifications under an id
 * private to this instance, which reaches the progress, completion and failure handlers. Those
 * handlers swap a child's action, remove a child or forward failures, then announce the change
 * back under the view and user task id. Every change to ChildTasks happens under one writer lock.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Threading;

    using Autofac.Extras.Bootstrap;

    using Welvidex.Opentree;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    using Nito.AsyncEx;

    using Serilog;

    /// <summary>
    /// Bundles what one overview instance needs: the user task whose children it lists, the view it
    /// belongs to, the connection passed on to each overview action, and the token that cancels
    /// lock waits and dispatcher calls.
    /// </summary>
    internal class BasicUserTaskOverviewViewModelInput
    {
        /// <summary>
        /// Gets the user task.
        /// </summary>
        public UserTaskDto UserTask { get; }

        public Guid ViewId { get; }
        
        public IClusterModel Connection { get; }
        
        /// <summary>
        /// Gets the cancellation token.
        /// </summary>
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicUserTaskOverviewViewModelInput"/> class.
        /// </summary>
        public BasicUserTaskOverviewViewModelInput(UserTaskDto userTask, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id is rejected along with null references, because the id is half of
            // the messenger token this overview listens and sends on.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            this.UserTask = userTask ?? throw new ArgumentNullException(nameof(userTask));
            this.ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }
    /// <summary>
    /// Created through the container, with its input supplied at resolution, and must be disposed
    /// so that its messenger subscriptions are dropped.
    /// </summary>
    [IocType]
    internal class BasicUserTaskOverviewViewModel : AbstractViewModel, IBasicUserTaskOverviewViewModel, IDisposable
    {
        private readonly IBasicUserTaskOverviewViewModelAggregateService _ioc;

        /// <summary>
        /// Only the writer side of this lock is taken in this class, so initialisation, replays and
        /// all three handlers run one at a time against ChildTasks and the child actions.
        /// </summary>
        private readonly Nito.AsyncEx.AsyncReaderWriterLock _taskLock = new();

        private readonly BasicUserTaskOverviewViewModelInput _input;

        /// <summary>
        /// One entry per child task still running; entries are added during Initialise and removed
        /// when a child completes, in both cases through the dispatcher.
        /// </summary>
        public ObservableCollection<IChildTaskViewModel> ChildTasks { get; } = new();

        /// <summary>
        /// A fresh id per instance, used as the messenger token for the three notification
        /// handlers. Only notifications this instance re-sends under that token reach them.
        /// </summary>
        private Guid _localId = Guid.NewGuid();

        /// <inheritdoc />
        public BasicUserTaskOverviewViewModel(IBasicUserTaskOverviewViewModelAggregateService ioc, BasicUserTaskOverviewViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // Listens on the shared (view id, user task id) token. The message content is ignored;
            // its arrival only triggers a replay of the stored notifications.
            this._ioc.ApplicationMessenger.Register<UserTaskUpdatedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), true, n => UpdateUnprocessedMessages());
            // The three handlers below share _localId, so the messenger picks among them by
            // notification type alone. Each handler still checks the user task id itself.
            this._ioc.ApplicationMessenger.Register<TaskProgressedNotification>(this, this._localId, true, n => this.TaskProgressed(n));
            this._ioc.ApplicationMessenger.Register<TaskCompletedNotification>(this, this._localId, true, n => this.TaskCompleted(n));
            this._ioc.ApplicationMessenger.Register<UserTaskFailedNotification>(this, this._localId, true, n => this.TaskFailed(n));
        }

        public async Task Initialise()
        {
            // Paired with OperationEnded in the finally block, so the operation count is balanced
            // even when initialisation throws.
            this.OperationStarted();

            try
            {
                Log.Debug($"{this}: Start initialisation for '{_input.UserTask.UserTaskId}'");

                // Unlike the handlers, failures here are logged and rethrown, so the caller of
                // Initialise sees them.
                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    // Every child task of the user task gets an entry here; none is added when the
                    // user task has no child tasks.
                    foreach (var childTask in _input.UserTask.ChildTasks)
                    {

                    // Describes the child's current action as the user task reports it;
                    // TaskProgressed later builds the same structure from a notification.
                    var actionInformation = new ActionInformation(_input.ViewId,
                                                                        _input.UserTask.UserTaskId,
                                                                        childTask.CurrentActionIdentifier,
                                                                        childTask.CurrentActionType,
                                                                        childTask.CanCancel);

                    // Identifies the child itself. This object is carried over unchanged into
                    // every later action, and its ChildTaskId is how the handlers find the entry
                    // again.
                    var actionTaskItem = new ActionTaskItem(childTask.InstanceId,
                                                                        childTask.ChildId,
                                                                        childTask.ChildName,
                                                                        childTask.ChildTaskId,
                                                                        childTask.ChildType.ToObjectType());

                    var action = await CreateOverviewAction(actionInformation, actionTaskItem);

                    // The child view model is created and added on the dispatcher, which is also
                    // where TaskCompleted removes entries.
                    await _dispatcherProvider.InvokeAsync(() => this.ChildTasks.Add(this._ioc.CreateChildTaskViewModel(new ChildTaskViewModelInput(childTask, action))), DispatcherPriority.Normal, _input.CancellationToken);
                    }

                    UpdateUnprocessedMessages();
                }
            }
            catch (Exception ex)
            {
                Log.Warning($"{this}: Could not initialise {_input.UserTask.UserTaskId}");
                Log.Error(ex.ToString());
                throw;
            }
            finally
            {
                Log.Debug($"{this}: End initialisation for '{_input.UserTask.UserTaskId}'");
                this.OperationEnded();
            }
        }

        /// <summary>
        /// Fetches the notifications the view's message manager holds for this user task and
        /// re-sends each one under _localId. The messenger then delivers it to TaskProgressed,
        /// TaskCompleted or TaskFailed according to its runtime type.
        /// </summary>
        private async Task UpdateUnprocessedMessages()
        {
            using var currentTaskLock = await _taskLock.WriterLockAsync(_input.CancellationToken);
            var pendingMessages = await _ioc.ViewManager.GetUserTaskMessageManager(_input.ViewId).GetUserTaskUpdateNotifications(_input.UserTask.UserTaskId);
            if (pendingMessages.Any())
            {
                Log.Debug($"{this}: '{_input.UserTask.UserTaskId}' There are {pendingMessages.Count()} messages to process");
                foreach (var message in pendingMessages)
                {
                    // The non-generic send is needed because the stored notifications are of mixed
                    // types.
                    _ioc.ApplicationMessenger.SendNonGeneric(message, this._localId);
                }
            }
        }

        private async Task TaskProgressed(TaskProgressedNotification notification)
        {
            // A notification for another user task returns before OperationStarted, so no
            // start/end pair is recorded for it.
            _ = notification ?? throw new ArgumentNullException(nameof(notification));

            if (_input.UserTask.UserTaskId != notification.UserTaskId)
            {
                Log.Verbose($"{this}: {nameof(TaskProgressed)} {notification.ChildTaskId} - user task should be {_input.UserTask.UserTaskId}.");
                return;
            }

            OperationStarted();


            try
            {
                Log.Debug($"{this}: {nameof(TaskProgressed)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} {notification.ActionIdentifier}");
                
                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    // Children are matched by ChildTaskId through their current action's task
                    // item, taking the first match. A child already removed by TaskCompleted is
                    // reported as not found and left alone.
                    var childTask = ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);
                    if (childTask == null)
                    {
                        Log.Debug($"{this}: {nameof(TaskProgressed)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} - not found");
                        return;
                    }

                    // Only the action part changes. The view and user task come from this
                    // overview, and the action identifier, type and cancel flag come from the
                    // notification.
                    var actionInformation = new ActionInformation(_input.ViewId,
                                                                        _input.UserTask.UserTaskId,
                                                                        notification.ActionIdentifier,
                                                                        notification.ActionType,
                                                                        notification.CanCancel);

                    // The existing ActionTaskItem is reused, so the child keeps its identity
                    // across progress steps.
                    var action = await CreateOverviewAction(actionInformation, childTask.Action.ActionTaskItem);

                    childTask.Action = action;
                    Log.Debug($"{this}: {nameof(TaskProgressed)} {"ChildTaskProgressedMessage"} {notification.ChildTaskId} {notification.ActionIdentifier}");
                    // Announces the replaced action to listeners on the view and user task token.
                    // Errors anywhere above are logged and swallowed, so one bad notification does
                    // not stop later ones.
                    _ioc.ApplicationMessenger.Send(new ChildTaskProgressedMessage(childTask), (_input.ViewId, notification.UserTaskId));
                }
            }
            catch (Exception ex)
            {
                Log.Warning($"{this}: {nameof(TaskProgressed)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} failed");
                Log.Error(ex.ToString());
            }
            finally
            {
                Log.Debug($"{this}: {nameof(TaskProgressed)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} complete");
                OperationEnded();
            }
        }

        private async Task TaskFailed(UserTaskFailedNotification notification)
        {
            _ = notification ?? throw new ArgumentNullException(nameof(notification));

            // Failure notifications carry the whole user task rather than a child id, so the match
            // is made on the nested user task id.
            if (_input.UserTask.UserTaskId != notification.UserTask.UserTaskId)
            {
                Log.Verbose($"{this}: {nameof(TaskFailed)} {notification.UserTask.UserTaskId} - user task should be {_input.UserTask.UserTaskId}.");
                return;
            }

            OperationStarted();


            try
            {
                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    Log.Debug($"{this}: {nameof(TaskFailed)} {"UserTaskFailedMessage"} {notification.UserTask.UserTaskId}");
                    // No child entry is changed here. The failures are forwarded to listeners on
                    // the view and user task token as a UserTaskFailedMessage.
                    _ioc.ApplicationMessenger.Send(new UserTaskFailedMessage(notification.UserTask.UserTaskId, notification.UserTask.Failures), (_input.ViewId, notification.UserTask.UserTaskId));
                }
            }
            catch (Exception ex)
            {
                Log.Warning($"{this}: {nameof(TaskFailed)} UserTask: {_input.UserTask.UserTaskId} failed");
                Log.Error(ex.ToString());
            }
            finally
            {
                Log.Debug($"{this}: {nameof(TaskFailed)} UserTask: {_input.UserTask.UserTaskId} complete");
                OperationEnded();
            }
        }

        private async Task TaskCompleted(TaskCompletedNotification notification)
        {
            _ = notification ?? throw new ArgumentNullException(nameof(notification));

            if (_input.UserTask.UserTaskId != notification.UserTaskId)
            {
                Log.Verbose($"{this}: {nameof(TaskCompleted)} {notification.ChildTaskId} - user task should be {_input.UserTask.UserTaskId}.");
                return;
            }

            OperationStarted();


            try
            {
                Log.Debug($"{this}: {nameof(TaskCompleted)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId}");
                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    // A return inside the lock still passes through the finally block, so
                    // OperationEnded runs for the not-found case too.
                    var childTask = ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);
                    if (childTask == null)
                    {
                        Log.Debug($"{this}: {nameof(TaskCompleted)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} - not found");
                        return;
                    }

                    // The entry is removed before ChildTaskRemovedMessage is sent, so listeners
                    // reacting to the message see the collection without it.
                    await _dispatcherProvider.InvokeAsync(() => ChildTasks.Remove(childTask), DispatcherPriority.Normal, _input.CancellationToken);
                    Log.Debug($"{this}: {nameof(TaskCompleted)} {"ChildTaskRemovedMessage"} {notification.ChildTaskId}");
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
        /// Resolves an overview action view model keyed by the runtime type name of the action
        /// identifier. For example, an identifier whose class is named CopyAction gives the key
        /// "CopyAction". When nothing is resolved for that key, it falls back to the default view
        /// model, then initialises the result before returning it.
        /// </summary>
        private async Task<IOverviewActionViewModel> CreateOverviewAction(ActionInformation actionInformation, ActionTaskItem actionTaskItem)
        {
            _ = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            _ = actionTaskItem ?? throw new ArgumentNullException(nameof(actionTaskItem));

            Log.Debug($"{this}: Trying to create overview action for {actionInformation.ActionIdentifier}");
            var actionInput = new OverviewActionViewModelInput(actionInformation, actionTaskItem, _input.Connection, _input.CancellationToken);

            // Creation runs on the dispatcher with the caller's cancellation token, the same way
            // child view models are created.
            var overviewAction = await _dispatcherProvider.InvokeAsync(() => this._ioc.CreateOverviewActionViewModel(actionInput, new IocKey(actionInformation.ActionIdentifier.GetType().Name)).ResolvedType, DispatcherPriority.Normal, _input.CancellationToken);

            // A null ResolvedType means no view model is registered for that key.
            if (overviewAction == null)
            {
                Log.Debug($"{this}: Fallback to create default for {actionInformation.ActionIdentifier}");
                overviewAction = await _dispatcherProvider.InvokeAsync(() => this._ioc.CreateDefaultOverviewActionViewModel(actionInput), DispatcherPriority.Normal, _input.CancellationToken);
            }

            overviewAction.Initialise();

            return overviewAction;
        }

        #region IDisposable Support

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // unregister messages
                this._ioc.ApplicationMessenger.Unregister(this);
            }
        }
        #endregion
    }
}
