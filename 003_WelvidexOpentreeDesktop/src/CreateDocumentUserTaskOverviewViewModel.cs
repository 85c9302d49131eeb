/*
 * Shows the child tasks of one document-creation user task as a list of child view models and
 * keeps that list in step with messenger notifications. Initialise builds one entry for each child
 * task already on the user task. After that, child-added, progressed and completed notifications
 * add an entry, swap its action view model, or remove it. Those three notifications come through
 * this instance's private _localId token: a UserTaskUpdatedMessage for this view and user task
 * makes it pull pending notifications from the view's message manager and resend each one under
 * that token. Each change to ChildTasks happens under one async writer lock and on the dispatcher.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Nito.AsyncEx;
using Serilog;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The messenger registrations made in the constructor stay live until Dispose unregisters this
    /// instance.
    /// </summary>
    [IocType]
    internal class CreateDocumentUserTaskOverviewViewModel : AbstractViewModel, ICreateDocumentUserTaskOverviewViewModel
    {
        /// <summary>
        /// Aggregate of injected services: the application messenger, the view manager, and the
        /// factories for child and overview action view models.
        /// </summary>
        private readonly ICreateDocumentUserTaskOverviewViewModelAggregateService _ioc;
        /// <summary>
        /// Holds the view and user task ids, the user task snapshot with its child tasks, the
        /// connection, and the cancellation token that every lock wait and dispatcher call in this
        /// class uses.
        /// </summary>
        private readonly CreateDocumentUserTaskOverviewViewModelInput _input;
        /// <summary>
        /// Only the writer side is ever taken, so it works as an async mutex: Initialise, the
        /// replay and the three handlers run one at a time. The lock is not reentrant, so code that
        /// holds it must not await another method that also takes it.
        /// </summary>
        private readonly AsyncReaderWriterLock _taskLock = new AsyncReaderWriterLock();
        /// <summary>
        /// A new value for each instance, so notifications resent under this token reach only the
        /// handlers registered with it below, not other overview view models for the same user
        /// task.
        /// </summary>
        private Guid _localId = Guid.NewGuid();

        /// <summary>
        /// Bound collection, changed only through the dispatcher. Entries are matched by their
        /// action's ChildTaskId, and UserTaskChildAdded keeps that id unique.
        /// </summary>
        public ObservableCollection<IChildTaskViewModel> ChildTasks { get; } = new ObservableCollection<IChildTaskViewModel>();

        public CreateDocumentUserTaskOverviewViewModel(ICreateDocumentUserTaskOverviewViewModelAggregateService ioc,
                                                       CreateDocumentUserTaskOverviewViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The update message is keyed by (ViewId, UserTaskId) and only starts a replay. The
            // returned Task is discarded, so replay failures are handled inside
            // UpdateUnprocessedMessages itself.
            _ioc.ApplicationMessenger.Register<UserTaskUpdatedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), true, n => UpdateUnprocessedMessages(), false);
            // The three task notifications are keyed by _localId, so in this class they arrive
            // through the resend in UpdateUnprocessedMessages.
            _ioc.ApplicationMessenger.Register<UserTaskChildAddedNotification>(this, _localId, true, n => UserTaskChildAdded(n), false);
            _ioc.ApplicationMessenger.Register<TaskProgressedNotification>(this, _localId, true, n => TaskProgressed(n), false);
            _ioc.ApplicationMessenger.Register<TaskCompletedNotification>(this, _localId, true, n => TaskCompleted(n), false);
        }

        /// <summary>
        /// Exceptions are logged and rethrown to the caller, unlike in the notification handlers,
        /// which log them and swallow them. OperationStarted and OperationEnded bracket the whole
        /// run, failures included.
        /// </summary>
        public async Task Initialise()
        {
            OperationStarted();
            try
            {
                Log.Debug($"{this}: Start initialisation for '{_input.UserTask.UserTaskId}'");
                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    // Each child becomes an action info (current action id, type and cancel flag)
                    // and a task item (instance, child and child task ids, name, converted object
                    // type), and an overview action view model is resolved from the two.
                    foreach (var childTask in _input.UserTask.ChildTasks)
                    {
                        var actionInfo = new ActionInformation(_input.ViewId, _input.UserTask.UserTaskId, childTask.CurrentActionIdentifier, childTask.CurrentActionType, childTask.CanCancel);
                        var actionTaskItem = new ActionTaskItem(childTask.InstanceId, childTask.ChildId, childTask.ChildName, childTask.ChildTaskId, ConvertTypes.ToObjectType(childTask.ChildType));
                        var action = await CreateOverviewAction(actionInfo, actionTaskItem);
                        // A WPF-bound ObservableCollection must change on the UI thread, so each
                        // add runs through the dispatcher at Render priority with the input's
                        // cancellation token.
                        await _dispatcherProvider.InvokeAsync(() => ChildTasks.Add(_ioc.CreateChildTaskViewModel(
                                                                                       new ChildTaskViewModelInput(childTask, action))),
                                                              DispatcherPriority.Render,
                                                              _input.CancellationToken);
                    }

                    // Not awaited: the replay waits for this same writer lock, so awaiting it here
                    // would deadlock. It starts once this block releases the lock and then applies
                    // any notifications already pending for the user task.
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
                OperationEnded();
            }
        }

        /// <summary>
        /// Fetches the pending update notifications for this user task from the view's message
        /// manager and resends each one under _localId, so the matching handler below applies it.
        /// Failures are logged and swallowed; the constructor's handler and Initialise both discard
        /// this Task, so nothing else would see them.
        /// </summary>
        private async Task UpdateUnprocessedMessages()
        {
            using (await _taskLock.WriterLockAsync(_input.CancellationToken))
            {
                try
                {
                    var messages = await _ioc.ViewManager.GetUserTaskMessageManager(_input.ViewId)
                                             .GetUserTaskUpdateNotifications(_input.UserTask.UserTaskId);

                    if (messages.Any())
                    {
                        Log.Debug($"{this}: '{_input.UserTask.UserTaskId}' There are {messages.Count()} messages to process");
                        foreach (var message in messages)
                        {
                            // Each handler also needs the writer lock held here, so every resent
                            // notification is applied only after this method releases the lock.
                            _ioc.ApplicationMessenger.SendNonGeneric(message, _localId);
                        }
                    }
                }
                catch (Exception exception)
                {
                    Log.Warning($"{this}: failed");
                    Log.Error(exception.ToString());
                }
            }
        }

        /// <summary>
        /// The null check throws outside the try, so that exception reaches the caller instead of
        /// the log. A notification for another user task is ignored with only a verbose log.
        /// </summary>
        public async Task UserTaskChildAdded(UserTaskChildAddedNotification notification)
        {
            if (notification == null)
            {
                throw new ArgumentNullException(nameof(notification));
            }

            if (_input.UserTask.UserTaskId != notification.UserTask.UserTaskId)
            {
                Log.Verbose($"{this}: {nameof(UserTaskChildAdded)} {notification.UserTask.UserTaskId} - user task should be {_input.UserTask.UserTaskId}.");
                return;
            }

            OperationStarted();
            try
            {
                Log.Debug($"{this}: {nameof(UserTaskChildAdded)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.AddedChildTaskId} {notification.Action}");

                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    // Skips a child task that already has an entry, such as one built by
                    // Initialise from the same snapshot, so a replayed add cannot create a
                    // duplicate. Returning here still runs the finally block.
                    if (ChildTasks.Any(task => task.Action.ActionTaskItem.ChildTaskId == notification.AddedChildTaskId))
                    {
                        return;
                    }

                    // First throws when the notification's user task lacks the added id. The catch
                    // below logs that, and the list stays unchanged.
                    ChildTaskDto childTask = notification.UserTask.ChildTasks.First(task => task.ChildTaskId.Equals(notification.AddedChildTaskId));
                    var actionInfo = new ActionInformation(_input.ViewId, _input.UserTask.UserTaskId, childTask.CurrentActionIdentifier, childTask.CurrentActionType, childTask.CanCancel);
                    var actionTaskItem = new ActionTaskItem(childTask.InstanceId, childTask.ChildId, childTask.ChildName, childTask.ChildTaskId, ConvertTypes.ToObjectType(childTask.ChildType));
                    var action = await CreateOverviewAction(actionInfo, actionTaskItem);

                    Log.Debug($"{this}: {nameof(UserTaskChildAdded)} {nameof(ChildTaskProgressedMessage)} {notification.AddedChildTaskId} {notification.Action}");

                    await _dispatcherProvider.InvokeAsync(() => ChildTasks.Add(_ioc.CreateChildTaskViewModel(
                                                                                   new ChildTaskViewModelInput(childTask, action))),
                                                          DispatcherPriority.Render,
                                                          _input.CancellationToken);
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
        /// Replaces a child's action view model with one built from the notification's new action
        /// id, type and cancel flag, keeping the child's existing task item. An unknown child id is
        /// logged and ignored.
        /// </summary>
        private async Task TaskProgressed(TaskProgressedNotification notification)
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
                    IChildTaskViewModel childTask = ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);

                    if (childTask == null)
                    {
                        Log.Debug($"{this}: {nameof(TaskCompleted)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} - not found");
                        return;
                    }

                    var actionInfo = new ActionInformation(_input.ViewId,
                                                           _input.UserTask.UserTaskId,
                                                           notification.ActionIdentifier,
                                                           notification.ActionType,
                                                           notification.CanCancel);
                    var action = await CreateOverviewAction(actionInfo, childTask.Action.ActionTaskItem);

                    childTask.Action = action;

                    Log.Debug($"{this}: {nameof(TaskProgressed)} {nameof(ChildTaskProgressedMessage)} {notification.ChildTaskId} {notification.ActionIdentifier}");

                    // The (ViewId, UserTaskId) token has the same key shape as the update message
                    // registration, so listeners for this view and user task receive the
                    // progressed child.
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

        /// <summary>
        /// Removes a completed child's entry on the dispatcher and announces the removal by child
        /// task id under the (ViewId, UserTaskId) token. A missing child is logged and ignored, so
        /// a repeated completion changes nothing.
        /// </summary>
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
                    IChildTaskViewModel childTask = ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);

                    if (childTask == null)
                    {
                        Log.Debug($"{this}: {nameof(TaskCompleted)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} - not found");
                        return;
                    }

                    await _dispatcherProvider.InvokeAsync(() => ChildTasks.Remove(childTask), DispatcherPriority.Render, _input.CancellationToken);

                    Log.Debug($"{this}: {nameof(TaskCompleted)} {nameof(ChildTaskRemovedMessage)} {notification.ChildTaskId}");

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
        /// Resolves the overview action view model registered under the runtime type name of the
        /// action identifier. For example, an identifier whose class is named
        /// SelectCreationModeActionIdentifier gives the key "SelectCreationModeActionIdentifier".
        /// When nothing is registered under that key, ResolvedType is null and the default overview
        /// action is created instead.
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

            var actionInput = new OverviewActionViewModelInput(actionInformation,
                                                               actionTaskItem,
                                                               _input.Connection,
                                                               _input.CancellationToken);
            // Both resolution attempts run on the dispatcher at Render priority, so the view model
            // is constructed on the UI thread.
            IOverviewActionViewModel action = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateOverviewActionViewModel(actionInput, new IocKey(actionInformation.ActionIdentifier.GetType().Name)).ResolvedType,
                                                                                    DispatcherPriority.Render,
                                                                                    _input.CancellationToken);

            if (action == null)
            {
                // Fall back to base action
                action = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateDefaultOverviewActionViewModel(actionInput), DispatcherPriority.Render, _input.CancellationToken);
            }

            // Initialise is called once on whichever view model was chosen, before it is handed to
            // a child entry.
            action.Initialise();

            return action;
        }

        #region IDisposable Support

        /// <summary>
        /// Unregisters this instance from the messenger, so a disposed instance no longer handles
        /// updates or task notifications.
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
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }

        #endregion IDisposable Support
    }
}
