/*
 * Keeps the list of child task view models for one user task in one view in step with
 * notifications. Initialise builds an entry, with its action view model, for each child in the
 * input's user task, then replays the notifications waiting in the view's user task message
 * manager. A UserTaskUpdatedMessage for this view and user task triggers the same replay. Each
 * replayed notification is resent under a per-instance token to handlers that add a child, swap a
 * child's action or remove a completed child. Every change to ChildTasks happens under one async
 * writer lock and through the dispatcher, and Dispose unregisters the handlers.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Threading;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Nito.AsyncEx;
using Serilog;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    [IocType]
    internal class SendForReviewUserTaskOverviewViewModel : AbstractViewModel, ISendForReviewUserTaskOverviewViewModel
    {
        #region Fields

        private readonly ISendForReviewUserTaskOverviewViewModelAggregateService _ioc;
        private readonly SendForReviewUserTaskOverviewViewModelInput _input;
        /// <summary>
        /// Guards ChildTasks and each child's Action. Nito's AsyncReaderWriterLock is not
        /// reentrant, so a method holding it must not await another method that takes it.
        /// </summary>
        private readonly AsyncReaderWriterLock _taskLock = new AsyncReaderWriterLock();
        /// <summary>
        /// Token for the three notification registrations. Only notifications this instance resends
        /// with this Guid reach its handlers, so replays by another instance do not arrive here.
        /// </summary>
        private Guid _localId = Guid.NewGuid();

        #endregion

        #region Properties

        /// <summary>
        /// Each entry's ActionTaskItem.ChildTaskId is the key the handlers use to find, deduplicate
        /// and remove entries.
        /// </summary>
        public ObservableCollection<IChildTaskViewModel> ChildTasks { get; } = new ObservableCollection<IChildTaskViewModel>();

        #endregion

        #region Constructor

        public SendForReviewUserTaskOverviewViewModel(ISendForReviewUserTaskOverviewViewModelAggregateService ioc, SendForReviewUserTaskOverviewViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Update messages are matched on the (view, user task) pair. The lambda is async void,
            // so it catches and logs its own exceptions. keepTargetAlive makes the messenger hold
            // this instance strongly until Dispose unregisters it.
            _ioc.ApplicationMessenger.Register<UserTaskUpdatedMessage>(
                recipient: this,
                token: (_input.ViewId, _input.UserTask.UserTaskId),
                receiveDerivedMessagesToo: true,
                action: async (n) => { try { await UpdateUnprocessedMessages(); } catch (Exception e) { Log.Warning($"{this}: Could not update {_input.UserTask.UserTaskId}"); Log.Error(e.ToString()); } },
                keepTargetAlive: true);

            // These handlers listen only on _localId, so they receive only what
            // UpdateUnprocessedMessages resends. Their returned tasks are not awaited, and each
            // handler logs its own failures.
            _ioc.ApplicationMessenger.Register<UserTaskChildAddedNotification>(
                recipient: this,
                token: _localId,
                receiveDerivedMessagesToo: true,
                action: (n) => { UserTaskChildAdded(n); },
                keepTargetAlive: true);

            _ioc.ApplicationMessenger.Register<TaskProgressedNotification>(
                recipient: this,
                token: _localId,
                receiveDerivedMessagesToo: true,
                action: (n) => { TaskProgressed(n); },
                keepTargetAlive: true);

            _ioc.ApplicationMessenger.Register<TaskCompletedNotification>(
                recipient: this,
                token: _localId,
                receiveDerivedMessagesToo: true,
                action: (n) => { TaskCompleted(n); },
                keepTargetAlive: true);
        }

        #endregion

        #region Initialise

        /// <summary>
        /// Unlike the notification handlers, this method rethrows after logging, so the caller sees
        /// failures. The finally block pairs OperationEnded with OperationStarted even on error.
        /// </summary>
        public async Task Initialise()
        {
            OperationStarted();
            try
            {
                Log.Debug($"{this}: Start initialisation for '{_input.UserTask.UserTaskId}'");

                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    // Each action view model is built before its entry is added, so entries appear
                    // in the order of the input's ChildTasks. An empty ChildTasks leaves the
                    // collection empty.
                    foreach (ChildTaskDto childTask in _input.UserTask.ChildTasks)
                    {
                        var actionInformation = new ActionInformation(_input.ViewId, _input.UserTask.UserTaskId, childTask.CurrentActionIdentifier, childTask.CurrentActionType, childTask.CanCancel);
                        var item = new ActionTaskItem(childTask.InstanceId, childTask.ChildId, childTask.ChildName, childTask.ChildTaskId, ConvertTypes.ToObjectType(childTask.ChildType));

                        IOverviewActionViewModel action = await CreateOverviewAction(actionInformation, item);

                        await _dispatcherProvider.InvokeAsync(() => ChildTasks.Add(_ioc.CreateChildTaskViewModel(new ChildTaskViewModelInput(childTask, action))), DispatcherPriority.Normal, _input.CancellationToken);
                    }
                }

                // Runs after the initial children are added so replayed progress and
                // completion notifications find their child tasks; it takes the same
                // non-reentrant lock, so it runs once that lock is released.
                await UpdateUnprocessedMessages();
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: Could not initialise {_input.UserTask.UserTaskId}");
                Log.Error(e.ToString());
                throw;
            }
            finally
            {
                Log.Debug($"{this}: End initialisation for '{_input.UserTask.UserTaskId}'");
                OperationEnded();
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Resends every pending notification for this user task under _localId. The writer lock is
        /// held while sending, so the handlers these sends start wait for the lock until this
        /// method releases it, then run one at a time.
        /// </summary>
        private async Task UpdateUnprocessedMessages()
        {
            using (await _taskLock.WriterLockAsync(_input.CancellationToken))
            {
                var unprocessedMessages = await _ioc.ViewManager.GetUserTaskMessageManager(_input.ViewId).GetUserTaskUpdateNotifications(_input.UserTask.UserTaskId);
                if (unprocessedMessages.Any())
                {
                    Log.Debug($"{this}: '{_input.UserTask.UserTaskId}' There are {unprocessedMessages.Count()} messages to process");
                    foreach (object notification in unprocessedMessages)
                    {
                        _ioc.ApplicationMessenger.SendNonGeneric(notification, _localId);
                    }
                }
            }
        }

        #endregion

        #region - UserTaskChildAdded -

        /// <summary>
        /// Adds an entry for a child that joined after initialisation. A notification for another
        /// user task returns before OperationStarted, so it opens no operation.
        /// </summary>
        public async Task UserTaskChildAdded(UserTaskChildAddedNotification notification)
        {
            if (notification == null)
                throw new ArgumentNullException(nameof(notification));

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
                    // A child that is already present, from Initialise or an earlier replay of
                    // this notification, is skipped. Replaying twice therefore adds one entry.
                    if (ChildTasks.Any(task => task.Action.ActionTaskItem.ChildTaskId == notification.AddedChildTaskId))
                    {
                        return;
                    }

                    // First throws if the notification's user task lacks the added child id. The
                    // catch below logs this, and nothing is added.
                    ChildTaskDto childTask = notification.UserTask.ChildTasks.First(task => task.ChildTaskId.Equals(notification.AddedChildTaskId));

                    var actionInformation = new ActionInformation(_input.ViewId, _input.UserTask.UserTaskId, childTask.CurrentActionIdentifier, childTask.CurrentActionType, childTask.CanCancel);
                    var item = new ActionTaskItem(childTask.InstanceId, childTask.ChildId, childTask.ChildName, childTask.ChildTaskId, ConvertTypes.ToObjectType(childTask.ChildType));

                    IOverviewActionViewModel action = await CreateOverviewAction(actionInformation, item);

                    Log.Debug($"{this}: {nameof(UserTaskChildAdded)} {nameof(ChildTaskProgressedMessage)} {notification.AddedChildTaskId} {notification.Action}");

                    await _dispatcherProvider.InvokeAsync(() => ChildTasks.Add(_ioc.CreateChildTaskViewModel(new ChildTaskViewModelInput(childTask, action))), DispatcherPriority.Normal, _input.CancellationToken);
                }
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: {nameof(UserTaskChildAdded)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.AddedChildTaskId} failed");
                Log.Error(e.ToString());
            }
            finally
            {
                Log.Debug($"{this}: {nameof(UserTaskChildAdded)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.AddedChildTaskId} complete");
                OperationEnded();
            }
        }

        #endregion

        #region - TaskProgressed -

        /// <summary>
        /// Moves an existing child to its next action and keeps the child's ActionTaskItem. It
        /// builds a new action view model from the notification's action identifier, type and
        /// cancel flag, assigns it, and announces a ChildTaskProgressedMessage on the (view, user
        /// task) token.
        /// </summary>
        private async Task TaskProgressed(TaskProgressedNotification notification)
        {
            if (notification == null)
                throw new ArgumentNullException(nameof(notification));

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
                    // A progress notification for a child not in the list is logged and dropped
                    // here.
                    if (childTask == null)
                    {
                        Log.Debug($"{this}: {nameof(TaskCompleted)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} - not found");

                        return;
                    }

                    // Example: if a child's entry shows action A and the notification names action
                    // B, the entry keeps its item and ids. Its Action becomes a freshly
                    // initialised view model resolved for B's identifier type.
                    var actionInformation = new ActionInformation(_input.ViewId, _input.UserTask.UserTaskId, notification.ActionIdentifier, notification.ActionType, notification.CanCancel);
                    var action = await CreateOverviewAction(actionInformation, childTask.Action.ActionTaskItem);
                    childTask.Action = action;

                    Log.Debug($"{this}: {nameof(TaskProgressed)} {nameof(ChildTaskProgressedMessage)} {notification.ChildTaskId} {notification.ActionIdentifier}");
                    _ioc.ApplicationMessenger.Send(new ChildTaskProgressedMessage(childTask), (_input.ViewId, notification.UserTaskId));
                }
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: {nameof(TaskProgressed)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} failed");
                Log.Error(e.ToString());
            }
            finally
            {
                Log.Debug($"{this}: {nameof(TaskProgressed)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} complete");
                OperationEnded();
            }
        }

        #endregion

        #region - TaskCompleted -

        /// <summary>
        /// Removes a finished child and broadcasts a ChildTaskRemovedMessage with its ChildTaskId
        /// on the (view, user task) token. An unknown child id is logged and ignored.
        /// </summary>
        private async Task TaskCompleted(TaskCompletedNotification notification)
        {
            if (notification == null)
                throw new ArgumentNullException(nameof(notification));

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

                    // The removal is awaited on the dispatcher before the message is sent, so
                    // listeners find the child already gone from the collection.
                    await _dispatcherProvider.InvokeAsync(() => ChildTasks.Remove(childTask), DispatcherPriority.Normal, _input.CancellationToken);

                    Log.Debug($"{this}: {nameof(TaskCompleted)} {nameof(ChildTaskRemovedMessage)} {notification.ChildTaskId}");
                    _ioc.ApplicationMessenger.Send(new ChildTaskRemovedMessage(notification.ChildTaskId), (_input.ViewId, notification.UserTaskId));
                }
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: {nameof(TaskCompleted)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} failed");
                Log.Error(e.ToString());
            }
            finally
            {
                Log.Debug($"{this}: {nameof(TaskCompleted)} UserTask: {_input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} complete");
                OperationEnded();
            }
        }
        #endregion

        #region - OverviewActionViewModel -

        /// <summary>
        /// Resolves an action view model keyed by the simple type name of ActionIdentifier. If that
        /// resolution yields null, it falls back to the default view model. Both are created on the
        /// dispatcher, and the result is initialised before it is returned.
        /// </summary>
        private async Task<IOverviewActionViewModel> CreateOverviewAction(ActionInformation actionInformation, ActionTaskItem actionTaskItem)
        {
            if (actionInformation == null)
                throw new ArgumentNullException(nameof(actionInformation));

            if (actionTaskItem == null)
                throw new ArgumentNullException(nameof(actionTaskItem));

            var actionInput = new OverviewActionViewModelInput(actionInformation, actionTaskItem, _input.Connection, _input.CancellationToken);
            IOverviewActionViewModel action = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateOverviewActionViewModel(actionInput, new Autofac.Extras.Bootstrap.IocKey(actionInformation.ActionIdentifier.GetType().Name)).ResolvedType, DispatcherPriority.Normal, _input.CancellationToken);
            if (action == null)
                action = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateDefaultOverviewActionViewModel(actionInput), DispatcherPriority.Normal, _input.CancellationToken);

            action.Initialise();
            return action;
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Dispose(false) does nothing, and the finalizer is suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            // Removes every registration of this instance, both the update message and the three
            // _localId handlers, which keepTargetAlive would otherwise keep holding.
            _ioc.ApplicationMessenger.Unregister(this);
        }

        #endregion
    }
}
