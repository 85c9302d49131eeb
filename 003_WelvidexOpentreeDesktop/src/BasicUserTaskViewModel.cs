/*
 * Drives the view for one user task, choosing what its content area shows as the task's child
 * tasks move on. The constructor builds a header from the task's first child. Initialise
 * subscribes to progress and failure messages, creates and initialises an overview view model,
 * then passes the overview's first child task to Orchestration. Orchestration decides from the
 * child's action type whether an action view model becomes Content. Each Content assignment
 * rewires Cancel, Next and Done from the new content and disposes the replaced content unless it
 * is the overview. Dispose unregisters from the messenger, clears Content and disposes the
 * overview.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.WebApi;

using Serilog;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:Warning", Justification =
        "This class requires knowledge of many objects for its constructon and maintainability, therefore being coupled to many common domain objects is appropriate.")]
    internal class BasicUserTaskViewModel : AbstractViewModel, IBasicUserTaskViewModel
    {
        /// <summary>
        /// Supplies the messenger, the factories for overview, action and failure view models, and
        /// the cancel unit of work used in this class.
        /// </summary>
        private readonly IBasicUserTaskViewModelAggregateService _ioc;
        /// <summary>
        /// Holds the user task, view id, connection and cancellation token, which every factory
        /// call and message registration reuses.
        /// </summary>
        private readonly UserTaskViewModelInput _input;
        private IUserTaskHeaderViewModel _header;
        private bool _isExpanded = false;
        private IViewModel _content;
        /// <summary>
        /// Stays null until Initialise assigns it, so until then the Content setter compares
        /// against null, and Dispose tolerates null here.
        /// </summary>
        private IBasicUserTaskOverviewViewModel _overview;
        /// <summary>
        /// These three command fields change only through the Content setter and UserTaskFailed;
        /// the view sees each change through its property's notification.
        /// </summary>
        private ICommand _cancel;
        private ICommand _next;
        private ICommand _done;

        public Guid UserTaskId => _input.UserTask.UserTaskId;

        public IUserTaskHeaderViewModel Header
        {
            get
            {
                return _header;
            }
            set
            {
                _header = value;
                OnPropertyChanged();
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                _isExpanded = value;
                OnPropertyChanged();
            }
        }

        public IViewModel Content
        {
            get
            {
                return _content;
            }
            set
            {
                // Replaced content is disposed only when it is not the overview and implements
                // IDisposable, so switching away from the overview leaves it usable. The commands
                // are nulled before disposal so none still points at the disposed content.
                if (_content is not null && !_content.Equals(_overview) && _content is IDisposable disp)
                {
                    Cancel = null;
                    Next = null;
                    Done = null;
                    disp.Dispose();
                }
                _content = value;
                // For an action view model, Cancel is a new command disabled while busy, and only
                // when the action allows cancelling. IsFinalAction decides whether the action's
                // own Next command is exposed as Done or as Next; for example, a final action
                // gives Done = vm.Next and Next = null, so only one of them is ever set here.
                if (_content is IActionViewModel vm)
                {
                    Cancel = vm.ActionInformation.CanCancel ? new RelayCommand(async (o) => await CancelTask(), (o) => !IsBusy) : null;

                    if (vm.IsFinalAction)
                    {
                        Next = null;
                        Done = vm.Next;
                    }
                    else
                    {
                        Done = null;
                        Next = vm.Next;
                    }
                }
                else if (_content is IOverviewActionViewModel overview)
                {
                    Cancel = overview.ActionInformation.CanCancel ? new RelayCommand(async (o) => await CancelTask(), (o) => !IsBusy) : null;
                    Next = null;
                    Done = null;
                }
                else
                {
                    Cancel = null;
                    Next = null;
                    Done = null;
                }
                OnPropertyChanged();
            }
        }

        public ICommand Cancel
        {
            get => _cancel;
            private set
            {
                _cancel = value;
                OnPropertyChanged();
            }
        }

        public ICommand Next
        {
            get => _next;
            private set
            {
                _next = value;
                OnPropertyChanged();
            }
        }

        public ICommand Done
        {
            get => _done;
            private set
            {
                _done = value;
                OnPropertyChanged();
            }
        }


        public BasicUserTaskViewModel(IBasicUserTaskViewModelAggregateService ioc, UserTaskViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The title falls back to "Unknown" when the task has no child tasks or the first
            // child's name is null. The subtitle starts null and is later set by Orchestration or
            // UserTaskFailed.
            Header = new UserTaskHeaderViewModel(
                (_input.UserTask.ChildTasks.FirstOrDefault()?.ChildName) ?? "Unknown",
                null,
                _input.UserTask.Creator,
                _input.UserTask.CreatorDate,
                _input.Connection.Identity());
        }

        /// <summary>
        /// Initialise this view.
        /// </summary>
        public async Task Initialise()
        {
            // OperationStarted is paired with OperationEnded in finally, so the end call runs even
            // when creating the overview or orchestrating throws.
            OperationStarted();
            try
            {
                // All four registrations are keyed by the (ViewId, UserTaskId) tuple, so only
                // messages for this view and task reach these handlers; the added and selected
                // handlers do nothing.
                _ioc.ApplicationMessenger.Register<ChildTaskProgressedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), async (n) => await ChildTaskProgressed(n), true);
                _ioc.ApplicationMessenger.Register<ChildTaskAddedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), (n) => { }, true);
                _ioc.ApplicationMessenger.Register<UserTaskFailedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), async (n) => await UserTaskFailed(n), true);
                _ioc.ApplicationMessenger.Register<ChildTaskSelectedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), (n) => { }, true);

                // The overview is created through the dispatcher provider at Normal priority and
                // can be cancelled by the input's token.
                _overview = await _dispatcherProvider.InvokeAsync(() =>
                    _ioc.CreateUserTaskOverviewViewModel(
                        new BasicUserTaskOverviewViewModelInput(
                            _input.UserTask,
                            _input.ViewId,
                            _input.Connection,
                            _input.CancellationToken)),
                    System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);

                await _overview.Initialise();

                // First() throws InvalidOperationException if the overview has no child tasks,
                // although the constructor tolerated an empty list with "Unknown".
                await Orchestration(_overview.ChildTasks.First());
            }
            finally
            {
                OperationEnded();
            }
        }


        /// <summary>
        /// Runs the cancel unit of work for this user task; the Cancel command's CanExecute blocks
        /// it while IsBusy.
        /// </summary>
        private async Task CancelTask()
        {
            OperationStarted();
            try
            {
                await _ioc.CancelUserTaskUow(new CancelUserTaskUowInput(_input.UserTask.UserTaskId, _input.Connection, _input.CancellationToken)).Run();
            }
            finally
            {
                OperationEnded();
            }
        }


        /// <summary>
        /// Reacts to a child task moving on by running Orchestration for that child. The log lines
        /// use null-conditional access, but Orchestration reads currentTask.Action directly.
        /// </summary>
        private async Task ChildTaskProgressed(ChildTaskProgressedMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            Log.Debug($"{this}: Child Task Progressed {message?.ChildTask?.Action?.ActionInformation?.UserTaskId}");

            await Orchestration(message.ChildTask);

            Log.Debug($"{this}: Child Task Progress complete {message?.ChildTask?.Action?.ActionInformation?.UserTaskId}");
        }


        /// <summary>
        /// Assigns Done after Content on purpose: the Content setter resets Done, and this Done,
        /// which asks for the task's removal, must win. The failure view also becomes the header
        /// subtitle. The method completes synchronously.
        /// </summary>
        private Task UserTaskFailed(UserTaskFailedMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            Log.Debug($"{this}: User Task Failed");

            Content = _ioc.CreateUserTaskFailedViewModel(new UserTaskFailedInput(message.UserTaskId, message.Failures));
            Header.Subtitle = Content;
            Done = new RelayCommand((o) => _ioc.ApplicationMessenger.Send(new DemandUserTaskRemovalMessage(message.UserTaskId)), (o) => !IsBusy);

            Log.Debug($"{this}: User Task Failed complete");

            return Task.CompletedTask;
        }


        /// <summary>
        /// Chooses what to show for one child task from its action type. Interactive actions become
        /// Content and are initialised afterwards, so their commands are wired first. Automated
        /// actions are only initialised and leave Content as it was. Any other type sets the
        /// subtitle to the child's own action and clears Content, which also clears every command.
        /// Exceptions are logged and rethrown.
        /// </summary>
        private async Task Orchestration(IChildTaskViewModel currentTask)
        {
            try
            {
                // If user interactive, set as content.
                if (currentTask.Action.ActionInformation.ActionType == ActionTypeDto.ClientInteractive)
                {
                    Log.Debug($"{this}:  {nameof(Orchestration)} - Client interactive, set as content {currentTask.Action.ActionInformation.ActionIdentifier}");
                    // If the factory returns null, the overview's first child action is used
                    // instead; it becomes Content only if it is an IActionViewModel.
                    var action = await CreateAction(currentTask.Action.ActionInformation, currentTask.Action.ActionTaskItem) ?? _overview.ChildTasks.First().Action;
                    Header.Subtitle = action;
                    if (action is IActionViewModel)
                    {
                        Content = action;
                        await (action as IActionViewModel).Initialise();
                    }
                    return;
                }
                else if (currentTask.Action.ActionInformation.ActionType == ActionTypeDto.ClientAutomated)
                {
                    Log.Debug($"{this}: {nameof(Orchestration)} - Client interactive, set as content {currentTask.Action.ActionInformation.ActionIdentifier}");
                    // Created and initialised like the interactive case, but never assigned to
                    // Content, so the command buttons stay as they were.
                    var action = await CreateAction(currentTask.Action.ActionInformation, currentTask.Action.ActionTaskItem) ?? _overview.ChildTasks.First().Action;
                    Header.Subtitle = action;
                    if (action is IActionViewModel)
                    {
                        await (action as IActionViewModel).Initialise();
                    }
                    return;
                }
                else
                {
                    Log.Debug($"{this}: {nameof(Orchestration)} - Set content to null");
                    Header.Subtitle = currentTask.Action;
                    Content = null;
                }
            }
            catch (Exception ex)
            {
                Log.Warning($"{this}: {nameof(Orchestration)} failed");
                Log.Error(ex.ToString());
                throw;
            }
            finally
            {
                Log.Debug($"{this}: {nameof(Orchestration)} {currentTask?.Action?.ActionInformation?.UserTaskId} {currentTask.Action.ActionInformation.ActionIdentifier} complete");
            }
        }


        /// <summary>
        /// Wraps the given items in a list and delegates to the list overload.
        /// </summary>
        private async Task<IViewModel> CreateAction(ActionInformation actionInformation, params ActionTaskItem[] actionTaskItems)
        {
            var action = await CreateAction(actionInformation, actionTaskItems.ToList());

            return action;
        }


        /// <summary>
        /// Builds the action input and resolves a view model keyed by the runtime type name of
        /// ActionIdentifier; an identifier whose type is named Foo yields the key "Foo". The
        /// resolved object comes back uninitialised, and callers fall back to the overview's first
        /// child action when it is null.
        /// </summary>
        private async Task<IViewModel> CreateAction(ActionInformation actionInformation, IEnumerable<ActionTaskItem> actionTaskItems)
        {
            if (actionInformation == null)
            {
                throw new ArgumentNullException(nameof(actionInformation));
            }

            var actionInput = new ActionViewModelInput(actionInformation, actionTaskItems.ToList(), _input.Connection, _input.CancellationToken);

            var action = await _dispatcherProvider.InvokeAsync(() =>
                _ioc.CreateActionViewModel(
                    actionInput,
                    new IocKey(actionInformation.ActionIdentifier.GetType().Name))
                        .ResolvedType,
                System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);

            return action;
        }

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unregistering first stops message handlers running against content that is being
                // cleared.
                _ioc.ApplicationMessenger.Unregister(this);
                // Setting Content to null disposes the current content through the setter unless
                // it is the overview, so the overview is disposed separately on the next line.
                Content = null;
                _overview?.Dispose();
            }
        }
        #endregion
    }
}
