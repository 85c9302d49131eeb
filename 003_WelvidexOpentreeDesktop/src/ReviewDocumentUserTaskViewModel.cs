/*
 * Presents one review-document user task by owning an overview of its children and switching
 * Content between that overview and a full action view as children are selected, progress or are
 * removed. Initialise creates and initialises the overview and shows it. Only then does it
 * register handlers for the child messages the overview sends on the (view id, user task id)
 * token, plus a handler that returns to the overview when fullscreen closes. A ClientInteractive
 * child is opened as an action; otherwise the view falls back to the overview and sends a
 * close-fullscreen message. The Content setter disposes replaced non-overview content and rebuilds
 * the Cancel command, which runs the cancel-user-task unit of work.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using Autofac.Extras.Bootstrap;

    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.ExplorerControl;

    using Nito.AsyncEx;

    /// <summary>
    /// Defines the <see cref="ReviewDocumentUserTaskViewModel" />
    /// </summary>
    [IocType(Keys = new[] { "DocumentReviewTaskIdentifier" })]
    internal class ReviewDocumentUserTaskViewModel : AbstractViewModel, IReviewDocumentUserTaskViewModel, IDisplayFullscreenViewModel
    {
        /// <summary>
        /// The _ioc
        /// </summary>
        private readonly IReviewDocumentUserTaskViewModelAggregateService _ioc;

        /// <summary>
        /// The _input
        /// </summary>
        private readonly UserTaskViewModelInput _input;

        /// <summary>
        /// The _task lock
        /// </summary>
        private readonly AsyncReaderWriterLock _taskLock = new ();

        /// <summary>
        /// The _content
        /// </summary>
        private IViewModel _content;

        /// <summary>
        /// The _overview
        /// </summary>
        private IReviewDocumentUserTaskOverviewViewModel _overview;

        /// <summary>
        /// The _cancel
        /// </summary>
        private ICommand _cancel;

        /// <summary>
        /// The _header
        /// </summary>
        private IUserTaskHeaderViewModel _header;

        /// <summary>
        /// The _is expanded
        /// </summary>
        private bool _isExpanded;

        /// <summary>
        /// The _next
        /// </summary>
        private ICommand _next;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReviewDocumentUserTaskViewModel"/> class.
        /// </summary>
        /// <param name="ioc">The ioc<see cref="IReviewDocumentUserTaskViewModelAggregateService"/></param>
        /// <param name="input">The input<see cref="UserTaskViewModelInput"/></param>
        public ReviewDocumentUserTaskViewModel(IReviewDocumentUserTaskViewModelAggregateService ioc, UserTaskViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // The header title is the first child task's name, so the user task must have at least
            // one child; First throws on an empty list.
            this.Header = new UserTaskHeaderViewModel(
                this._input.UserTask.ChildTasks.First().ChildName,
                null,
                this._input.UserTask.Creator,
                this._input.UserTask.CreatorDate,
                this._input.Connection.Identity());
        }

        /// <summary>
        /// Gets the UserTaskId
        /// </summary>
        public Guid UserTaskId => this._input.UserTask.UserTaskId;

        /// <summary>
        /// Gets or sets the Header
        /// </summary>
        public IUserTaskHeaderViewModel Header
        {
            get => this._header;
            set
            {
                this._header = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsExpanded
        /// </summary>
        public bool IsExpanded
        {
            get => this._isExpanded;
            set
            {
                this._isExpanded = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the Content
        /// </summary>
        public IViewModel Content
        {
            get => this._content;
            set
            {
                // Replaced content is disposed only when it is not the overview, which lives as
                // long as this view model and is shown again after each action; Cancel is set to
                // null in the same branch.
                if (this._content != null && !this._content.Equals(this._overview))
                {
                    if (this._content is IDisposable disposable)
                    {
                        this.Cancel = null;
                        disposable.Dispose();
                    }
                }

                this._content = value;

                // A cancel command is offered when the new content is an action or overview action
                // whose ActionInformation allows cancelling; it cancels the whole user task, not
                // just the shown action, and is disabled while this view model is busy.
                if (this._content is IActionViewModel action && action.ActionInformation.CanCancel)
                {
                    this.Cancel = new RelayCommand(async _ => await this.CancelTask(), _ => !this.IsBusy);
                }
                else if (this._content is IOverviewActionViewModel overview && overview.ActionInformation.CanCancel)
                {
                    this.Cancel = new RelayCommand(async _ => await this.CancelTask(), _ => !this.IsBusy);
                }

                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the Cancel
        /// </summary>
        public ICommand Cancel
        {
            get => this._cancel;
            private set
            {
                this._cancel = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the Next
        /// </summary>
        public ICommand Next
        {
            get => this._next;
            private set
            {
                this._next = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// The Initialise
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        public async Task Initialise()
        {
            // Paired with OperationEnded in finally; there is no catch, so a failure from the
            // overview reaches the caller after the operation has been ended.
            this.OperationStarted();

            try
            {
                // ReSharper disable once UseAwaitUsing - No point it in using UsingAsync
                using (await this._taskLock.WriterLockAsync())
                {
                    // The overview is created on the dispatcher from this task's DTO, view id,
                    // connection and token, and its Initialise is awaited so its child list is
                    // filled before it becomes Content.
                    this._overview = await this._dispatcherProvider.InvokeAsync(() => this._ioc.CreateUserTaskOverviewViewModel(new ReviewDocumentUserTaskOverviewViewModelInput(this._input.UserTask, this._input.ViewId, this._input.Connection, this._input.CancellationToken)), cancellationToken: this._input.CancellationToken);
                    await this._overview.Initialise();

                    this.Content = this._overview;
                    // Header.Subtitle follows Content here and in the selection and progress
                    // handlers.
                    this.Header.Subtitle = this.Content;

                    // These three handlers use (ViewId, UserTaskId); the overview sends its
                    // progressed and removed messages on that token only after matching the
                    // notification's user task id against its own.
                    this._ioc.ApplicationMessenger.Register<ChildTaskProgressedMessage>(
                        this,
                        (this._input.ViewId, this._input.UserTask.UserTaskId),
                        async (n) => await this.ChildTaskProgressed(n),
                        true);

                    this._ioc.ApplicationMessenger.Register<ChildTaskRemovedMessage>(
                        this,
                        (this._input.ViewId, this._input.UserTask.UserTaskId),
                        async (n) => await this.ChildTaskRemoved(n),
                        true);

                    this._ioc.ApplicationMessenger.Register<ChildTaskSelectedMessage>(
                        this,
                        (this._input.ViewId, this._input.UserTask.UserTaskId),
                        async (n) => await this.ChildTaskSelected(n),
                        true);

                    // Closing fullscreen for this view id returns Content to the overview.
                    this._ioc.ApplicationMessenger.Register<CloseFullscreenMessage>(
                        this,
                        this._input.ViewId,
                        true,
                        _ => this.Content = this._overview,
                        true);
                }
            }
            finally
            {
                this.OperationEnded();
            }
        }

        /// <summary>
        /// The CancelTask
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        private async Task CancelTask()
        {
            this.OperationStarted();

            try
            {
                // The cancel unit of work is given this user task's id with the connection and
                // cancellation token; the operation is ended even when it fails.
                await this._ioc.CancelUserTaskUow(new CancelUserTaskUowInput(this._input.UserTask.UserTaskId, this._input.Connection, this._input.CancellationToken)).Run();
            }
            finally
            {
                this.OperationEnded();
            }
        }

        /// <summary>
        /// The ChildTaskSelected
        /// </summary>
        /// <param name="n">The n<see cref="ChildTaskSelectedMessage"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task ChildTaskSelected(ChildTaskSelectedMessage n)
        {
            this.OperationStarted();

            try
            {
                // The selected child's action becomes Content and the view is asked for fullscreen
                // with this view model as payload; unlike the progress and removal handlers, no
                // lock is taken here.
                this.Content = await this.CreateAction(n.ActionInformation, n.TaskItems);
                this.Header.Subtitle = this.Content;
                this._ioc.ApplicationMessenger.Send(new OpenFullscreenMessage(this), this._input.ViewId);
            }
            finally
            {
                this.OperationEnded();
            }
        }

        /// <summary>
        /// The ChildTaskProgressed
        /// </summary>
        /// <param name="notification">The notification<see cref="ChildTaskProgressedMessage"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task ChildTaskProgressed(ChildTaskProgressedMessage notification)
        {
            if (notification == null)
            {
                throw new ArgumentNullException(nameof(notification));
            }

            // ReSharper disable once UseAwaitUsing - No point it in using UsingAsync
            using var currentTaskLock = await this._taskLock.WriterLockAsync();
            // A ClientInteractive action is opened as Content; any other type returns to the
            // overview and sends CloseFullscreenMessage on this view's id. For example, a child
            // that moves from an interactive to a non-interactive action brings the user back to
            // the overview list.
            if (notification.ChildTask.Action.ActionInformation.ActionType == ActionTypeDto.ClientInteractive)
            {
                this.Content = await this.CreateAction(notification.ChildTask.Action.ActionInformation, notification.ChildTask.Action.ActionTaskItem);
            }
            else
            {
                this.Content = this._overview;
                this._ioc.ApplicationMessenger.Send(new CloseFullscreenMessage(), this._input.ViewId);
            }

            this.Header.Subtitle = this.Content;
        }

        /// <summary>
        /// The ChildTaskRemoved
        /// </summary>
        /// <param name="notification">The notification<see cref="ChildTaskRemovedMessage"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task ChildTaskRemoved(ChildTaskRemovedMessage notification)
        {
            if (notification == null)
            {
                throw new ArgumentNullException(nameof(notification));
            }

            // ReSharper disable once UseAwaitUsing - No point it in using UsingAsync
            using var currentTaskLock = await this._taskLock.WriterLockAsync();
            // When the message comes from the overview's TaskCompleted, that method has already
            // removed the child before sending, so the lookup finds nothing and no second removal
            // happens.
            var childTask = this._overview.ChildTasks.FirstOrDefault(i => i.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);
            if (childTask != null)
            {
                await this._dispatcherProvider.InvokeAsync(() => this._overview.ChildTasks.Remove(childTask), cancellationToken: this._input.CancellationToken);
            }

            // With no ClientInteractive child left, the view returns to the overview and closes
            // fullscreen. Otherwise the first remaining interactive child in list order is opened:
            // with children A (ClientInteractive) and B (another type) left, A's action becomes
            // Content.
            if (!this._overview.ChildTasks.Any(@this =>
                @this.Action.ActionInformation.ActionType == ActionTypeDto.ClientInteractive))
            {
                this.Content = this._overview;
                this._ioc.ApplicationMessenger.Send(new CloseFullscreenMessage(), this._input.ViewId);
                return;
            }

            var first = this._overview.ChildTasks.First(
                @this => @this.Action.ActionInformation.ActionType == ActionTypeDto.ClientInteractive);

            this.Content = await this.CreateAction(first.Action.ActionInformation, first.Action.ActionTaskItem);
        }

        /// <summary>
        /// The CreateAction
        /// </summary>
        /// <param name="actionInformation">The actionInformation<see cref="ActionInformation"/></param>
        /// <param name="actionTaskItems">The actionTaskItems<see cref="ActionTaskItem[]"/></param>
        /// <returns>The <see cref="Task{IActionViewModel}"/></returns>
        private async Task<IActionViewModel> CreateAction(ActionInformation actionInformation, params ActionTaskItem[] actionTaskItems)
        {
            // Wraps the given items in a list and defers to the enumerable overload.
            var actionViewModel = await this.CreateAction(actionInformation, actionTaskItems.ToList());
            return actionViewModel;
        }

        /// <summary>
        /// The CreateAction
        /// </summary>
        /// <param name="actionInformation">The actionInformation<see cref="ActionInformation"/></param>
        /// <param name="actionTaskItems">The actionTaskItems<see cref="Enumerable"/></param>
        /// <returns>The <see cref="Task{IActionViewModel}"/></returns>
        private async Task<IActionViewModel> CreateAction(ActionInformation actionInformation, System.Collections.Generic.IEnumerable<ActionTaskItem> actionTaskItems)
        {
            if (actionInformation == null)
            {
                throw new ArgumentNullException(nameof(actionInformation));
            }

            // The items are copied into a list for the input, together with this task's connection
            // and cancellation token.
            var actionInput = new ActionViewModelInput(actionInformation, actionTaskItems.ToList(), this._input.Connection, this._input.CancellationToken);
            // Resolved on the dispatcher by the runtime type name of the action identifier, as in
            // the overview; there is no default fallback here, so a missing registration raises
            // ActionNotFoundException.
            var viewModel = await this._dispatcherProvider.InvokeAsync(() => this._ioc.CreateActionViewModel(actionInput, new IocKey(actionInformation.ActionIdentifier.GetType().Name)).ResolvedType, cancellationToken: this._input.CancellationToken);
            if (viewModel == null)
            {
                throw new ActionNotFoundException();
            }

            viewModel.Initialise();
            return viewModel;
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
                // Handlers registered in Initialise are removed for this recipient first.
                this._ioc.ApplicationMessenger.Unregister(this);

                // Setting Content to null goes through the setter, which disposes the current
                // content when it is disposable and not the overview. The overview is disposed
                // next and is still null if Initialise never assigned it.
                this.Content = null;
                this._overview?.Dispose();
            }
        }
        #endregion
    }
}
