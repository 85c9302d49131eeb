/*
 * Keeps an observable list of child-task view models for one user task in one view, and keeps that
 * list in step with notifications from the application messenger. The constructor registers a
 * handler for user-task updates under the (view, user task) key. That handler pulls pending
 * notifications from the view's message manager and re-sends each under a per-instance Guid. Three
 * handlers registered under that Guid then update, add or remove children and announce each change
 * under the (view, user task) key again. Initialise fills the list first, every change runs under
 * one async writer lock, collection edits go through the dispatcher at idle priority, and Dispose
 * drops all messenger registrations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Nito.AsyncEx;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// View model for a single user task's overview; its input fixes the view, the user task, the
    /// connection and the cancellation token for the whole life of the instance.
    /// </summary>
    [IocType]
    class GetWorkingCopyUserTaskOverviewViewModel : AbstractViewModel, IGetWorkingCopyUserTaskOverviewViewModel
    {
        private readonly IGetWorkingCopyUserTaskOverviewViewModelAggregateService _ioc;
        private readonly GetWorkingCopyUserTaskOverviewViewModelInput _input;
        /// <summary>
        /// Only writer locks are taken, so this acts as an async mutex: initialisation, message
        /// replay and the three notification handlers never interleave, even across their awaits.
        /// The lock is not reentrant, so code holding it must not await another writer lock on it.
        /// </summary>
        private readonly AsyncReaderWriterLock _taskLock = new AsyncReaderWriterLock();

        /// <summary>
        /// A fresh Guid for each instance; it is both the token under which pending notifications
        /// are re-sent and the token the three notification handlers listen on, which ties replayed
        /// notifications to this instance.
        /// </summary>
        private Guid _localId = Guid.NewGuid();
        /// <summary>
        /// Entries are matched by Action.ActionTaskItem.ChildTaskId; additions and removals are
        /// made through the dispatcher.
        /// </summary>
        public ObservableCollection<IChildTaskViewModel> ChildTasks { get; } = new ObservableCollection<IChildTaskViewModel>();

        public GetWorkingCopyUserTaskOverviewViewModel(IGetWorkingCopyUserTaskOverviewViewModelAggregateService ioc,
                                                       GetWorkingCopyUserTaskOverviewViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The handler ignores the message itself and only triggers a fetch of pending
            // notifications; the returned task is not awaited, so the messenger call does not wait
            // for it.
            _ioc.ApplicationMessenger.Register<UserTaskUpdatedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), true, (n)=>
            {
                UpdateUnprocessedMessages();
            }, false);

            // Each of these handlers still compares the notification's user task id with the
            // input's and ignores any that differ.
            _ioc.ApplicationMessenger.Register<TaskProgressedNotification>(this, _localId, true, (n) =>
            {
                TaskProgressed(n);
            }, false);

            _ioc.ApplicationMessenger.Register<UserTaskChildAddedNotification>(this, _localId, true, (n) =>
            {
                UserTaskChildAdded(n);
            }, false);

            _ioc.ApplicationMessenger.Register<TaskCompletedNotification>(this, _localId, true, (n) =>
            {
                TaskCompleted(n);
            }, false);
        }

        /// <summary>
        /// Builds one child view model per child task in the input, in order, under the writer
        /// lock. A failure is logged and rethrown to the caller, unlike the notification handlers,
        /// which log the failure and swallow it.
        /// </summary>
        public async Task Initialise()
        {
            OperationStarted();

            try
            {
                Log.Debug($"{this}: Start initialisation for '{_input.UserTask.UserTaskId}'");

                // Waiting for the lock honours the input's cancellation token; a cancellation
                // throws, and the exception is logged and rethrown.
                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    foreach (var childTask in _input.UserTask.ChildTasks)
                    {
                        var currentActionInformation = new ActionInformation(_input.ViewId, _input.UserTask.UserTaskId, childTask.CurrentActionIdentifier, childTask.CurrentActionType, childTask.CanCancel);
                        var actionTaskItem = new ActionTaskItem(childTask.InstanceId, childTask.ChildId, childTask.ChildName, childTask.ChildTaskId, childTask.ChildType.ToObjectType());

                        // Creating the action awaits the dispatcher, so children are added one at
                        // a time and the lock is held for the whole loop.
                        var action = await CreateOverviewAction(currentActionInformation, actionTaskItem);

                        // The ObservableCollection is changed only through the dispatcher, at
                        // ApplicationIdle priority.
                        await _dispatcherProvider.InvokeAsync(() => ChildTasks.Add(_ioc.CreateChildTaskViewModel(
                            new ChildTaskViewModelInput(childTask, action))), 
                            System.Windows.Threading.DispatcherPriority.ApplicationIdle, _input.CancellationToken);
                    }
                    
                    // Not awaited: this call needs the writer lock that this block still holds, so
                    // it waits, and pending notifications are replayed only after initialisation
                    // releases the lock, once all initial children exist.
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
                // Sits in finally so every path, including the rethrow, balances the
                // OperationStarted at the top.
                OperationEnded();
            }
        }

        /// <summary>
        /// Fetches the pending update notifications for this user task from the view's message
        /// manager and re-sends each under _localId, which routes them to this instance's three
        /// notification handlers.
        /// </summary>
        private async Task UpdateUnprocessedMessages()
        {
            using (await _taskLock.WriterLockAsync(_input.CancellationToken))
            {
                var messages = await _ioc.ViewManager.GetUserTaskMessageManager(_input.ViewId).GetUserTaskUpdateNotifications(_input.UserTask.UserTaskId);

                // An empty result sends nothing and logs nothing.
                if (messages.Any())
                {
                    Log.Debug($"{this}: '{_input.UserTask.UserTaskId}' There are {messages.Count()} messages to process");

                    foreach (var message in messages)
                    {
                        // Each receiving handler waits for the writer lock held here, so replayed
                        // notifications are processed only after this method releases it, and then
                        // one at a time.
                        _ioc.ApplicationMessenger.SendNonGeneric(message, _localId);
                    }
                }
            }
        }
        
        /// <summary>
        /// Replaces the action view model of one existing child with one built from the
        /// notification's current action, then announces the child as progressed. Notifications for
        /// another user task or for an unknown child are ignored, and errors are logged, not
        /// thrown.
        /// </summary>
        private async Task TaskProgressed(TaskProgressedNotification notification)
        {
            if (notification == null) throw new ArgumentNullException(nameof(notification));

            // The check comes before OperationStarted, so an ignored notification never starts an
            // operation.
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
                    IChildTaskViewModel childTask = ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);
                    if (childTask == null)
                    {
                        Log.Debug($"{this}: {nameof(TaskProgressed)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} - not found");
                        return;
                    }

                    var actionInformation = new ActionInformation(_input.ViewId, _input.UserTask.UserTaskId, notification.ActionIdentifier, notification.ActionType, notification.CanCancel);

                    // The child's existing ActionTaskItem is reused, so the child keeps its
                    // identity and only the action identifier, type and cancellability change.
                    var actionViewModel = await CreateOverviewAction(actionInformation, childTask.Action.ActionTaskItem);
                    childTask.Action = actionViewModel;

                    Log.Debug($"{this}: {nameof(TaskProgressed)} {nameof(ChildTaskProgressedMessage)} {notification.ChildTaskId} {notification.ActionIdentifier}");
                    // The same child view model instance is sent, so receivers see the new Action;
                    // it goes out under the (view, user task) key, not under _localId.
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
        /// Adds the child named by AddedChildTaskId, taking its details from the user task carried
        /// in the notification rather than from the input. A child already in the list is skipped,
        /// so a duplicate or replayed notification adds nothing. Unlike the other handlers, this
        /// one is public.
        /// </summary>
        public async Task UserTaskChildAdded(UserTaskChildAddedNotification notification)
        {
            if (notification == null) throw new ArgumentNullException(nameof(notification));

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
                    if (ChildTasks.Any(task => task.Action.ActionTaskItem.ChildTaskId == notification.AddedChildTaskId))
                    {
                        // Returning here still runs the finally block, so OperationEnded balances
                        // OperationStarted, but no ChildTaskAddedMessage is sent.
                        return;
                    }

                    // First throws if the notification's user task has no child with the added id;
                    // the catch below logs the error and nothing is added.
                    var childTask = notification.UserTask.ChildTasks.First(task => task.ChildTaskId.Equals(notification.AddedChildTaskId));

                    var currentActionInformation = new ActionInformation(_input.ViewId, _input.UserTask.UserTaskId, childTask.CurrentActionIdentifier, childTask.CurrentActionType, childTask.CanCancel);
                    var actionTaskItem = new ActionTaskItem(childTask.InstanceId, childTask.ChildId, childTask.ChildName, childTask.ChildTaskId, childTask.ChildType.ToObjectType());

                    var action = await CreateOverviewAction(currentActionInformation, actionTaskItem);

                    await _dispatcherProvider.InvokeAsync(() => ChildTasks.Add(_ioc.CreateChildTaskViewModel(
                        new ChildTaskViewModelInput(childTask, action))), 
                        System.Windows.Threading.DispatcherPriority.ApplicationIdle, _input.CancellationToken);

                    // The child is looked up again after the add, so the message carries the view
                    // model actually in the collection.
                    IChildTaskViewModel addedChildTask = ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification.AddedChildTaskId);
                    Log.Debug($"{this}: {nameof(UserTaskChildAdded)} {nameof(ChildTaskAddedMessage)} {notification.AddedChildTaskId}");
                    _ioc.ApplicationMessenger.Send(new ChildTaskAddedMessage(addedChildTask), (_input.ViewId, notification.UserTask.UserTaskId));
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
        /// Removes the finished child from the list and announces the removal by id only, since the
        /// view model is no longer in the collection. Notifications for another user task or for an
        /// unknown child are ignored.
        /// </summary>
        private async Task TaskCompleted(TaskCompletedNotification notification)
        {
            if (notification == null) throw new ArgumentNullException(nameof(notification));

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

                    // The lookup ran under the lock, so no other handler can remove this entry
                    // before the dispatcher does.
                    await _dispatcherProvider.InvokeAsync(() => ChildTasks.Remove(childTask), 
                        System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                        _input.CancellationToken);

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
        /// Builds the action view model for one child's current action. The IoC key is the simple
        /// runtime type name of ActionIdentifier, so an identifier whose class is named CopyStep
        /// resolves the registration keyed "CopyStep", and a null identifier throws at GetType.
        /// When nothing is resolved, the default view model is created instead, and both creations
        /// run on the dispatcher.
        /// </summary>
        private async Task<IOverviewActionViewModel> CreateOverviewAction(ActionInformation actionInformation, ActionTaskItem actionTaskItem)
        {
            if (actionInformation == null) throw new ArgumentNullException(nameof(actionInformation));
            if (actionTaskItem == null) throw new ArgumentNullException(nameof(actionTaskItem));

            Log.Debug($"{this}: Trying to create overview action for {actionInformation.ActionIdentifier}");

            var actionInput = new OverviewActionViewModelInput(actionInformation, actionTaskItem, _input.Connection, _input.CancellationToken);

            var overviewAction = await _dispatcherProvider.InvokeAsync(()=>_ioc.CreateOverviewActionViewModel(actionInput, new IocKey(actionInformation.ActionIdentifier.GetType().Name)).ResolvedType, 
                System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                _input.CancellationToken);

            // A null ResolvedType falls back to the default view model rather than failing.
            if (overviewAction == null)
            {
                Log.Debug($"{this}: Fallback to create default for {actionInformation.ActionIdentifier}");
                overviewAction = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateDefaultOverviewActionViewModel(actionInput), 
                    System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                    _input.CancellationToken);
            }

            // Every returned action, resolved or default, is initialised here before it reaches a
            // child view model.
            overviewAction.Initialise();

            return overviewAction;
        }

        #region IDisposable Members
        public void Dispose()
        {
            // Dispose(true) does the cleanup; SuppressFinalize follows the standard dispose
            // pattern.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes every registration this instance made, so after disposal no handler runs
                // for update messages or replayed notifications.
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }
        #endregion
    }
}
