/*
 * Builds and maintains the list of child-task view models shown for one review-document user task,
 * and turns task notifications into messages for the enclosing user task view. Initialise creates
 * one overview action per child task and adds its view model on the dispatcher, then replays the
 * user task's stored update notifications. Replayed notifications are re-sent under a private
 * per-instance id on which this instance's progressed and completed handlers listen. Those
 * handlers swap a child's action or remove the child, then announce the change on the (view id,
 * user task id) token. One async writer lock serialises this class's initialisation, replay and
 * both handlers.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;

    using Autofac.Extras.Bootstrap;

    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    using Nito.AsyncEx;

    using Serilog;

    /// <summary>
    /// Defines the <see cref="ReviewDocumentUserTaskOverviewViewModel" />
    /// </summary>
    [IocType]
    internal class ReviewDocumentUserTaskOverviewViewModel : AbstractViewModel, IReviewDocumentUserTaskOverviewViewModel
    {
        /// <summary>
        /// The _ioc
        /// </summary>
        private readonly IReviewDocumentUserTaskOverviewViewModelAggregateService _ioc;

        /// <summary>
        /// The _input
        /// </summary>
        private readonly ReviewDocumentUserTaskOverviewViewModelInput _input;

        /// <summary>
        /// The _task lock
        /// </summary>
        private readonly AsyncReaderWriterLock _taskLock = new ();

        /// <summary>
        /// The _local
        /// </summary>
        private Guid _localId = Guid.NewGuid();

        /// <summary>
        /// Initializes a new instance of the <see cref="ReviewDocumentUserTaskOverviewViewModel"/> class.
        /// </summary>
        /// <param name="ioc">The ioc<see cref="IReviewDocumentUserTaskOverviewViewModelAggregateService"/></param>
        /// <param name="input">The input<see cref="ReviewDocumentUserTaskOverviewViewModelInput"/></param>
        public ReviewDocumentUserTaskOverviewViewModel(IReviewDocumentUserTaskOverviewViewModelAggregateService ioc, ReviewDocumentUserTaskOverviewViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // An update message for this view and user task does not change anything directly; it
            // starts a replay of the stored notifications, and the handler does not wait for that
            // replay to finish.
            this._ioc.ApplicationMessenger.Register<UserTaskUpdatedMessage>(
                this,
                (this._input.ViewId, this._input.UserTask.UserTaskId),
                true,
                n =>
                    {
                        this.UpdateUnprocessedMessages();
                    });

            // Progress and completion notifications are received only on _localId, a Guid created
            // per instance, so in this code they arrive through UpdateUnprocessedMessages, which
            // re-sends each stored notification with that token.
            this._ioc.ApplicationMessenger.Register<TaskProgressedNotification>(
                this,
                this._localId,
                true,
                n =>
                    {
                        this.TaskProgressed(n);
                    });
            this._ioc.ApplicationMessenger.Register<TaskCompletedNotification>(
                this,
                this._localId,
                true,
                n =>
                    {
                        this.TaskCompleted(n);
                    });
        }

        /// <summary>
        /// Gets the ChildTasks
        /// </summary>
        public ObservableCollection<IChildTaskViewModel> ChildTasks { get; } = new ();

        /// <summary>
        /// The Initialise
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        public async Task Initialise()
        {
            // Paired with OperationEnded in the finally block, so the operation is ended on
            // success and on failure alike.
            this.OperationStarted();

            try
            {
                Log.Debug($"{this}: Start initialisation for '{this._input.UserTask.UserTaskId}'");
                // The writer lock is held until the try block ends, so replay and the notification
                // handlers wait until every child has been added; waiting for it honours the
                // input's cancellation token.
                using var currentTaskLock = await this._taskLock.WriterLockAsync(this._input.CancellationToken);

                // Each child task's current action identifier, type and cancel flag become the
                // ActionInformation, and its ids, name and converted type become the
                // ActionTaskItem whose ChildTaskId later notifications are matched against.
                foreach (var childTask in this._input.UserTask.ChildTasks)
                {
                    var actionInformation = new ActionInformation(
                        this._input.ViewId,
                        this._input.UserTask.UserTaskId,
                        childTask.CurrentActionIdentifier,
                        childTask.CurrentActionType,
                        childTask.CanCancel);

                    var actionTaskItem = new ActionTaskItem(childTask.InstanceId, childTask.ChildId, childTask.ChildName, childTask.ChildTaskId, childTask.ChildType.ToObjectType());
                    var action = await this.CreateOverviewAction(actionInformation, actionTaskItem);

                    // The child view model is created and added inside the dispatcher call, so
                    // changes to ChildTasks are made on the dispatcher's thread; it pairs the
                    // child DTO with its freshly created action.
                    await this._dispatcherProvider.InvokeAsync(() => this.ChildTasks.Add(this._ioc.CreateChildTaskViewModel(new ChildTaskViewModelInput(childTask, action))), cancellationToken: this._input.CancellationToken);
                }

                // Not awaited: the replay's own writer-lock request waits until this method's lock
                // is released at the end of the try block, so stored notifications are processed
                // only after all children exist.
                this.UpdateUnprocessedMessages();
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: Could not initialise {this._input.UserTask.UserTaskId}");
                Log.Error(e.ToString());
                // The failure is logged and rethrown, so the caller that awaits Initialise sees
                // it.
                throw;
            }
            finally
            {
                Log.Debug($"{this}: End initialisation for '{this._input.UserTask.UserTaskId}'");
                this.OperationEnded();
            }
        }

        /// <summary>
        /// The UpdateUnprocessedMessages
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        private async Task UpdateUnprocessedMessages()
        {
            using var currentTaskLock = await this._taskLock.WriterLockAsync(this._input.CancellationToken);

            // Stored update notifications for this user task are read from the view's message
            // manager; an empty result sends nothing.
            var messages = await this._ioc.ViewManager.GetUserTaskMessageManager(this._input.ViewId).GetUserTaskUpdateNotifications(this._input.UserTask.UserTaskId);
            if (messages.Any())
            {
                Log.Debug($"{this}: '{this._input.UserTask.UserTaskId}' There are {messages.Count()} messages to process");
                foreach (var message in messages)
                {
                    // Each stored message is re-sent under _localId, the token on which the
                    // constructor's progressed and completed handlers are registered.
                    this._ioc.ApplicationMessenger.SendNonGeneric(message, this._localId);
                }
            }
        }

        /// <summary>
        /// The TaskProgressed
        /// </summary>
        /// <param name="notification">The notification<see cref="TaskProgressedNotification"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task TaskProgressed(TaskProgressedNotification notification)
        {
            if (notification == null)
            {
                throw new ArgumentNullException(nameof(notification));
            }

            // Notifications for other user tasks are dropped before OperationStarted, so no
            // started operation is left without its matching end.
            if (this._input.UserTask.UserTaskId != notification.UserTaskId)
            {
                Log.Verbose($"{this}: {nameof(this.TaskProgressed)} {notification.ChildTaskId} - user task should be {this._input.UserTask.UserTaskId}.");
                return;
            }

            this.OperationStarted();

            try
            {
                Log.Debug($"{this}: {nameof(this.TaskProgressed)} UserTask: {this._input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} {notification.ActionIdentifier}");

                // ReSharper disable once UseAwaitUsing - No point it in using UsingAsync
                using var currentTaskLock = await this._taskLock.WriterLockAsync(this._input.CancellationToken);

                // The child is found by the ChildTaskId of its current action's task item; a child
                // that is unknown or already removed is logged and skipped, and the finally block
                // still ends the operation.
                var childTask = this.ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification .ChildTaskId);
                if (childTask == null)
                {
                    Log.Debug($"{this}: {nameof(this.TaskProgressed)} UserTask: {this._input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} - not found");
                    return;
                }

                var actionInformation = new ActionInformation(
                    this._input.ViewId,
                    this._input.UserTask.UserTaskId,
                    notification.ActionIdentifier,
                    notification.ActionType,
                    notification.CanCancel);

                // A new overview action replaces the old one but reuses the existing
                // ActionTaskItem, so the child's ids stay the lookup key. For example, a
                // notification moving a child to a ClientInteractive action gives that child a new
                // action of that type, and the user task view then opens it as content.
                var action = await this.CreateOverviewAction(actionInformation, childTask.Action.ActionTaskItem);
                childTask.Action = action;

                Log.Debug($"{this}: {nameof(this.TaskProgressed)} {nameof(ChildTaskProgressedMessage)} {notification.ChildTaskId} {notification.ActionIdentifier}");
                // The token (ViewId, UserTaskId) is the one on which the user task view registers
                // its ChildTaskProgressedMessage handler; the filter above guarantees
                // notification.UserTaskId equals this task's id.
                this._ioc.ApplicationMessenger.Send(new ChildTaskProgressedMessage(childTask), (this._input.ViewId, notification.UserTaskId));
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown, unlike Initialise, so the returned task
                // completes normally.
                Log.Warning($"{this}: {nameof(this.TaskProgressed)} UserTask: {this._input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} failed");
                Log.Error(e.ToString());
            }
            finally
            {
                Log.Debug($"{this}: {nameof(this.TaskProgressed)} UserTask: {this._input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} complete");
                this.OperationEnded();
            }
        }

        /// <summary>
        /// The TaskCompleted
        /// </summary>
        /// <param name="notification">The notification<see cref="TaskCompletedNotification"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task TaskCompleted(TaskCompletedNotification notification)
        {
            if (notification == null)
            {
                throw new ArgumentNullException(nameof(notification));
            }

            // Same user task filter as in TaskProgressed, applied before the operation is started.
            if (this._input.UserTask.UserTaskId != notification.UserTaskId)
            {
                Log.Verbose($"{this}: {nameof(this.TaskCompleted)} {notification.ChildTaskId} - user task should be {this._input.UserTask.UserTaskId}.");
                return;
            }

            this.OperationStarted();

            try
            {
                Log.Debug($"{this}: {nameof(this.TaskCompleted)} UserTask: {this._input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId}");

                // ReSharper disable once UseAwaitUsing - No point it in using UsingAsync
                using var currentTaskLock = await this._taskLock.WriterLockAsync(this._input.CancellationToken);
                // Lookup by ChildTaskId as in TaskProgressed; a missing child ends the handler
                // without sending anything.
                var childTask = this.ChildTasks.FirstOrDefault(task => task.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);
                if (childTask == null)
                {
                    Log.Debug($"{this}: {nameof(this.TaskCompleted)} UserTask: {this._input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} - not found");
                    return;
                }

                // The child is removed on the dispatcher before ChildTaskRemovedMessage is sent,
                // so the user task view's handler already sees the reduced collection.
                await this._dispatcherProvider.InvokeAsync(() => this.ChildTasks.Remove(childTask), cancellationToken: this._input.CancellationToken);

                Log.Debug($"{this}: {nameof(this.TaskCompleted)} {nameof(ChildTaskRemovedMessage)} {notification.ChildTaskId}");

                this._ioc.ApplicationMessenger.Send(new ChildTaskRemovedMessage(notification.ChildTaskId), (this._input.ViewId, notification.UserTaskId));
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, as in TaskProgressed.
                Log.Warning($"{this}: {nameof(this.TaskCompleted)} UserTask: {this._input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} failed");
                Log.Error(e.ToString());
            }
            finally
            {
                Log.Debug($"{this}: {nameof(this.TaskCompleted)} UserTask: {this._input.UserTask.UserTaskId} ChildTask: {notification.ChildTaskId} complete");
                this.OperationEnded();
            }
        }

        /// <summary>
        /// The CreateOverviewAction
        /// </summary>
        /// <param name="actionInformation">The actionInformation<see cref="ActionInformation"/></param>
        /// <param name="actionTaskItem">The actionTaskItem<see cref="ActionTaskItem"/></param>
        /// <returns>The <see cref="Task{IOverviewActionViewModel}"/></returns>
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

            // The input combines the action data with the connection and cancellation token from
            // this view model's input.
            var actionInput = new OverviewActionViewModelInput(actionInformation, actionTaskItem, this._input.Connection, this._input.CancellationToken);

            // The view model is resolved by a key equal to the runtime type name of the action
            // identifier. An identifier whose type is named
            // WaitForDocumentReviewResponseActionIdentifier gives the same string as the Key on
            // WaitForDocumentReviewResponseOverviewActionViewModel. When the keyed resolution
            // yields null, a default overview action is created instead; both calls run on the
            // dispatcher.
            var action = await this._dispatcherProvider.InvokeAsync(() => this._ioc.CreateOverviewActionViewModel(actionInput, new IocKey(actionInformation.ActionIdentifier.GetType().Name)).ResolvedType, cancellationToken: this._input.CancellationToken) ??
                         await this._dispatcherProvider.InvokeAsync(() => this._ioc.CreateDefaultOverviewActionViewModel(actionInput), cancellationToken: this._input.CancellationToken);

            action.Initialise();
            return action;
        }

        #region // DISPOSE ///////////////////////////////////////////////////////////////////
        /// <summary>The Dispose.</summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Called when the dispose chain is initiated by the user.</summary>
        ///
        /// <param name="disposing">true if disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unregister is called for this recipient, which registered the three handlers in
                // the constructor.
                this._ioc.ApplicationMessenger.Unregister(this);
            }
        }
        #endregion
    }
}
