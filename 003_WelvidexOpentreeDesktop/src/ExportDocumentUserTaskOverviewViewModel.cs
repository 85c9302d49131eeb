/*
 * Keeps a list of child-task view models for one user task in step with change notifications.
 * Initialise builds one child entry, with its overview action, for each child task in the input
 * snapshot. A UserTaskUpdatedMessage triggers UpdateUnprocessedMessages, which fetches the view's
 * pending notifications for this user task and re-sends them under this instance's private id,
 * where TaskProgressed, UserTaskChildAdded and TaskCompleted receive them. Initialise, the replay
 * and the three handlers each take the writer side of one lock, so their changes never overlap.
 * Adds and removes on ChildTasks run through the dispatcher, and each handled change is announced
 * under the (view id, user task id) token.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Nito.AsyncEx;
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Carries the data for one overview. ViewId together with UserTask.UserTaskId forms the token
    /// the view model listens on for UserTaskUpdatedMessage and sends its child task messages
    /// under.
    /// </summary>
    internal class ExportDocumentUserTaskOverviewViewModelInput
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportDocumentUserTaskOverviewViewModelInput"/> class.
        /// </summary>
        /// <param name="userTask">Id of the user task.</param>
        /// <param name="viewId">The view id.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="System.ArgumentNullException">
        /// viewId or
        /// userTask or
        /// connection
        /// </exception>
        public ExportDocumentUserTaskOverviewViewModelInput(
            UserTaskDto userTask,
            Guid viewId,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            // An empty Guid is refused because ViewId selects the view's message manager and forms
            // part of every messenger token used here.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            UserTask = userTask ?? throw new ArgumentNullException(nameof(userTask));
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }

        /// <summary>
        /// Gets the user task.
        /// </summary>
        /// <value>The user task.</value>
        public UserTaskDto UserTask { get; }

        /// <summary>
        /// Gets the view identifier.
        /// </summary>
        /// <value>The view identifier.</value>
        public Guid ViewId { get; }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <value>The connection.</value>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Gets the cancellation token.
        /// </summary>
        /// <value>The cancellation token.</value>
        public CancellationToken CancellationToken { get; }
    }

    /// <summary>
    /// Built per user task with the input above; Dispose must be called to drop the messenger
    /// registrations made in the constructor.
    /// </summary>
    [IocType]
    internal class ExportDocumentUserTaskOverviewViewModel :
        AbstractViewModel,
        IExportDocumentUserTaskOverviewViewModel,
        IDisposable
    {
        private readonly IExportDocumentUserTaskOverviewViewModelAggregateService _ioc;
        private readonly ExportDocumentUserTaskOverviewViewModelInput _input;

        // Message queues will be managed by by view level, so additional locks required to ensure atomicity
        private readonly AsyncReaderWriterLock _taskLock = new AsyncReaderWriterLock();    // Process this 1 message at a time to avoid races (also allows multiple readers)
        /// <summary>
        /// A fresh id per instance. Replayed notifications are sent under this token, so they reach
        /// the three handlers this instance registered with it and not handlers of other overviews
        /// in the same view.
        /// </summary>
        private Guid _localId = Guid.NewGuid();

        /// <summary>
        /// Gets the child tasks associated with this instance.
        /// </summary>
        public ObservableCollection<IChildTaskViewModel> ChildTasks { get; } = new ObservableCollection<IChildTaskViewModel>();

        /// <summary>
        /// The handlers are registered here, before Initialise runs, so a notification can arrive
        /// while the list is still being built; the writer lock makes such a handler wait until
        /// Initialise releases it.
        /// </summary>
        public ExportDocumentUserTaskOverviewViewModel(
            IExportDocumentUserTaskOverviewViewModelAggregateService ioc,
            ExportDocumentUserTaskOverviewViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The message contents are ignored; the message only signals that new notifications
            // may be queued for this user task, and the replay fetches them.
            _ioc.ApplicationMessenger.Register<UserTaskUpdatedMessage>(
                this,
                (_input.ViewId, _input.UserTask.UserTaskId),
                receiveDerivedMessagesToo: true,
                n => UpdateUnprocessedMessages());

            // This and the next two registrations use _localId, so these notifications arrive
            // through the replay in UpdateUnprocessedMessages rather than straight from the view.
            _ioc.ApplicationMessenger.Register<TaskProgressedNotification>(
                this,
                _localId,
                receiveDerivedMessagesToo: true,
                n => TaskProgressed(n));

            _ioc.ApplicationMessenger.Register<UserTaskChildAddedNotification>(
                this,
                _localId,
                receiveDerivedMessagesToo: true,
                n => UserTaskChildAdded(n));

            _ioc.ApplicationMessenger.Register<TaskCompletedNotification>(
                this,
                _localId,
                receiveDerivedMessagesToo: true,
                n => TaskCompleted(n));
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        /// <returns></returns>
        public async Task Initialise()
        {
            OperationStarted();

            try
            {
                Log.Debug($"{this}: Start initialisation for '{_input.UserTask.UserTaskId}'");

                // The writer lock is held for the whole build, so a replayed notification is
                // handled only once every child from the snapshot is in ChildTasks.
                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    // Add the child task controls
                    foreach (var childTask in _input.UserTask.ChildTasks)
                    {
                        // Each child starts with the action it is currently on, taken from the
                        // user task snapshot.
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

                        // CreateOverviewAction starts the action's own Initialise without waiting
                        // for it to finish.
                        var action = await CreateOverviewAction(actionInformation, actionTaskItem);
                        // ChildTasks is changed on the dispatcher thread because it is an
                        // ObservableCollection exposed to the view.
                        await _dispatcherProvider.InvokeAsync(() => ChildTasks.Add(_ioc.CreateChildTaskViewModel(new ChildTaskViewModelInput(childTask, action))), System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
                    }

                    // The task is discarded rather than awaited: the replay needs the same writer
                    // lock, which this method still holds, so awaiting here would wait forever.
                    // Started here, it runs once Initialise releases the lock and picks up
                    // notifications queued before registration.
                    _ = UpdateUnprocessedMessages();
                }
            }
            catch (Exception ex)
            {
                Log.Warning($"{this}: Could not initialise {_input.UserTask.UserTaskId}");
                Log.Error(ex.ToString());
                // Unlike the notification handlers, initialisation failures are rethrown to the
                // caller after logging.
                throw;
            }
            finally
            {
                Log.Debug($"{this}: End initialisation for '{_input.UserTask.UserTaskId}'");
                OperationEnded();
            }
        }

        /// <summary>
        /// Re-sends the view's pending update notifications for this user task to this instance's
        /// own handlers, under the writer lock.
        /// </summary>
        private async Task UpdateUnprocessedMessages()
        {
            using (var currentTaskLock = await _taskLock.WriterLockAsync(_input.CancellationToken))
            {
                // The message manager is looked up per view, and the notifications are filtered by
                // user task id.
                var messages = await _ioc.ViewManager.GetUserTaskMessageManager(_input.ViewId).GetUserTaskUpdateNotifications(_input.UserTask.UserTaskId);
                if (messages.Any())
                {
                    Log.Debug($"{this}: '{_input.UserTask.UserTaskId}' There are {messages.Count()} messages to process");
                    foreach (var message in messages)
                    {
                        // SendNonGeneric routes each message by its runtime type to one of the
                        // three handlers. Any handler started while this loop runs waits for the
                        // writer lock until the loop finishes, so messages are handled in turn.
                        _ioc.ApplicationMessenger.SendNonGeneric(message, _localId);
                    }
                }
            }
        }

        /// <summary>
        /// Tasks the progressed.
        /// </summary>
        /// <param name="notification">The notification.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">notification</exception>
        private async Task TaskProgressed(TaskProgressedNotification notification)
        {
            if (notification == null)
            {
                throw new ArgumentNullException(nameof(notification));
            }

            // Notifications for other user tasks are ignored.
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
                    // Children are matched by ChildTaskId; at most the first match is used.
                    var childTask = ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);
                    // No match means the child was never added or has already been removed by
                    // TaskCompleted, so there is nothing to update.
                    if (childTask == null)
                    {
                        Log.Debug($"{this}: {nameof(TaskProgressed)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} - not found");
                        return;
                    }

                    // Only the action part changes: the identifier, type and cancel flag come from
                    // the notification, while the view and user task ids stay as given in the
                    // input.
                    var actionInformation = new ActionInformation(
                        _input.ViewId,
                        _input.UserTask.UserTaskId,
                        notification.ActionIdentifier,
                        notification.ActionType,
                        notification.CanCancel);

                    // The existing ActionTaskItem is reused, so the child keeps its instance,
                    // child and child task ids; only the Action is replaced.
                    var action = await CreateOverviewAction(actionInformation, childTask.Action.ActionTaskItem);
                    childTask.Action = action;

                    Log.Debug($"{this}: {nameof(TaskProgressed)} {nameof(ChildTaskProgressedMessage)} {notification.ChildTaskId} {notification.ActionIdentifier}");
                    // Tells listeners on the view that this child moved to a new action.
                    _ioc.ApplicationMessenger.Send(new ChildTaskProgressedMessage(childTask), (_input.ViewId, notification.UserTaskId));
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, unlike in Initialise.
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
        /// Users the task child added.
        /// </summary>
        /// <param name="notification">The notification.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">notification</exception>
        public async Task UserTaskChildAdded(UserTaskChildAddedNotification notification)
        {
            if (notification == null)
            {
                throw new ArgumentNullException(nameof(notification));
            }

            // The user task id is read from the user task carried by the notification, not from a
            // separate field.
            if (_input.UserTask.UserTaskId != notification.UserTask.UserTaskId)
            {
                Log.Verbose($"{this}: {nameof(UserTaskChildAdded)} {notification.UserTask.UserTaskId} - user task should be {_input.UserTask.UserTaskId}.");
                return;
            }

            OperationStarted();
            try
            {
                Log.Debug($"{this}: {nameof(UserTaskChildAdded)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.AddedChildTaskId}");

                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    // Add the child task controls

                    if (ChildTasks.Any(task => task.Action.ActionTaskItem.ChildTaskId == notification.AddedChildTaskId))
                    {
                        // A child with this id is already in the list, for example one built by
                        // Initialise from the snapshot, so a repeated notification adds nothing
                        // and sends no message.
                        Log.Debug($"{this}: {nameof(UserTaskChildAdded)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.AddedChildTaskId} - already added");
                        return;
                    }

                    // The child's details come from the user task in the notification; First
                    // throws if the added id is not among its children, and that exception is
                    // caught and logged below.
                    var childTask = notification.UserTask.ChildTasks.First(task => task.ChildTaskId.Equals(notification.AddedChildTaskId));

                    var actionInformation = new ActionInformation(
                        _input.ViewId, _input.UserTask.UserTaskId, childTask.CurrentActionIdentifier, childTask.CurrentActionType, childTask.CanCancel);

                    var actionTaskItem = new ActionTaskItem(childTask.InstanceId, childTask.ChildId, childTask.ChildName, childTask.ChildTaskId, childTask.ChildType.ToObjectType());

                    var action = await CreateOverviewAction(actionInformation, actionTaskItem);
                    // The add happens on the dispatcher, as in Initialise.
                    await _dispatcherProvider.InvokeAsync(() => ChildTasks.Add(_ioc.CreateChildTaskViewModel(new ChildTaskViewModelInput(childTask, action))), System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);

                    // Looked up again after the add; a child already present is skipped above,
                    // so this lookup returns the one just added.
                    var childTaskViewModel = ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification.AddedChildTaskId);
                    Log.Debug($"{this}: {nameof(UserTaskChildAdded)} {nameof(ChildTaskAddedMessage)} {notification.AddedChildTaskId}");
                    // Announces the new child view model to listeners on the view.
                    _ioc.ApplicationMessenger.Send(new ChildTaskAddedMessage(childTaskViewModel), (_input.ViewId, notification.UserTask.UserTaskId));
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
        /// Tasks the completed.
        /// </summary>
        /// <param name="notification">The notification.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">notification</exception>
        private async Task TaskCompleted(TaskCompletedNotification notification)
        {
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
                Log.Debug($"{this}: {nameof(TaskCompleted)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId}");

                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    // Looked up under the lock so it cannot race with a concurrent add or progress
                    // update.
                    var childTask = ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);
                    if (childTask == null)
                    {
                        Log.Debug($"{this}: {nameof(TaskCompleted)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} - not found");
                        return;
                    }

                    // Removed on the dispatcher because the collection is bound to the view.
                    await _dispatcherProvider.InvokeAsync(() => ChildTasks.Remove(childTask), System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);

                    Log.Debug($"{this}: {nameof(TaskCompleted)} {nameof(ChildTaskRemovedMessage)} {notification.ChildTaskId}");
                    // The message carries only the child task id, since the view model has just
                    // left the list.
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
        /// Resolves the overview action view model for a child's current action, falling back to
        /// the default one, and starts its initialisation.
        /// </summary>
        private async Task<IOverviewActionViewModel> CreateOverviewAction(ActionInformation actionInformation, ActionTaskItem actionTaskItem)
        {
            if (actionInformation == null)
            {
                throw new ArgumentNullException(nameof(actionInformation));
            }

            if (actionTaskItem == null)
            {
                throw new ArgumentNullException(nameof(actionTaskItem));
            }

            Log.Debug($"{this}: Trying to create overview action for {actionInformation.ActionIdentifier}");

            var actionInput = new OverviewActionViewModelInput(
                actionInformation,
                actionTaskItem,
                _input.Connection,
                _input.CancellationToken);

            // The IoC key is the runtime type name of ActionIdentifier. For example, an identifier
            // of type DiscardChangesActionIdentifier matches the Key on
            // DiscardChangesActionViewModel's IocType attribute, so that class is resolved; the
            // same holds for CopyToDocumentActionIdentifier and the other keyed actions.
            IOverviewActionViewModel action = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateOverviewActionViewModel(actionInput, new IocKey(actionInformation.ActionIdentifier.GetType().Name)).ResolvedType, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
            // A null ResolvedType means no action is registered under that type name.
            if (action == null)
            {
                Log.Debug($"{this}: Fallback to create default for {actionInformation.ActionIdentifier}");
                action = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateDefaultOverviewActionViewModel(actionInput), System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
            }

            // Initialise is started but not awaited, so the returned action may still be working;
            // for the discard action, that is where the local file is deleted and the documents
            // service is called.
            _ = action.Initialise();
            return action;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes every messenger registration made for this instance, including the four
                // from the constructor.
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }

        /// <summary>
        /// Releases unmanaged and managed resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
