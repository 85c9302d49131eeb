/*
 * Drives the panel for one get-working-copy user task. It builds an overview of the task's child
 * tasks and decides whether the panel shows that overview or the view of one client-interactive
 * action. Initialise creates the overview on the dispatcher, runs Orchestration for the first
 * child, then subscribes to progressed and removed child-task messages. Initialise and every
 * handler take the same async writer lock, so Content, Next and the header subtitle are changed by
 * one pass at a time. The Content setter disposes the outgoing action view and rebuilds the Cancel
 * command for the incoming one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl;
using Nito.AsyncEx;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// One class is registered under both task keys, so getting a working copy and getting it and
    /// opening it share this same orchestration.
    /// </summary>
    [IocType(Keys = new string[] {"DocumentGetWorkingCopyTaskIdentifier", "DocumentGetWorkingCopyAndOpenTaskIdentifier"})]
    internal class GetWorkingCopyUserTaskViewModel : AbstractViewModel, IGetWorkingCopyUserTaskViewModel
    {
        private readonly IGetWorkingCopyUserTaskViewModelAggregateService _ioc;
        private readonly UserTaskViewModelInput _input;

        // Taken as a writer lock by Initialise and by each message handler, so an orchestration
        // pass never overlaps another; a message that arrives during a pass waits here until the
        // pass ends.
        private readonly AsyncReaderWriterLock _taskLock = new AsyncReaderWriterLock();

        private IUserTaskHeaderViewModel _header;
        private bool _isExpanded;
        private IViewModel _content;
        // Kept apart from Content so the overview can be shown again after an action view is
        // dropped; the Content setter never disposes it, and only Dispose does.
        private IGetWorkingCopyUserTaskOverviewViewModel _overview;
        private ICommand _cancel;
        private ICommand _next;
        
        public Guid UserTaskId => this._input.UserTask.UserTaskId;

        public IUserTaskHeaderViewModel Header
        {
            get => this._header;
            set
            {
                this._header = value;
                this.OnPropertyChanged();
            }
        }

        public bool IsExpanded
        {
            get => this._isExpanded;
            set
            {
                this._isExpanded = value;
                this.OnPropertyChanged();
            }
        }

        public IViewModel Content
        {

            get => this._content;
            set {
                // The outgoing content is disposed only when it is something other than the shared
                // overview; Cancel is cleared in the same step, so Cancel is reset only when
                // something is disposed.
                if (this._content != null && !this._content.Equals(this._overview) && this._content is IDisposable disposable)
                {
                    this.Cancel = null;
                    disposable.Dispose();
                }

                this._content = value;

                // Only action views whose ActionInformation allows cancelling get a new Cancel
                // command, which runs CancelTask and can execute only while IsBusy is false; for
                // any other value, including the overview and null, Cancel keeps whatever the step
                // above left.
                switch (this._content)
                {
                    case IActionViewModel actionViewModel when actionViewModel.ActionInformation.CanCancel:
                        this.Cancel = new RelayCommand(async (_) => await CancelTask(), o => !this.IsBusy);
                        break;
                    case IOverviewActionViewModel overviewActionViewModel when overviewActionViewModel.ActionInformation.CanCancel:
                        this.Cancel = new RelayCommand(async (_) => await CancelTask(), o => !this.IsBusy);
                        break;
                }

                this.OnPropertyChanged();
            }
        }

        public ICommand Cancel
        {
            get => this._cancel;
            private set
            {
                this._cancel = value;
                this.OnPropertyChanged();
            }
        }
        public ICommand Next
        {
            get => this._next;
            private set
            {
                this._next = value;
                this.OnPropertyChanged();
            }
        }

        // The header takes its title from the first child task, so a user task with no child tasks
        // makes First throw here; the creator, the creation date and the connection identity fill
        // in the rest.
        public GetWorkingCopyUserTaskViewModel(IGetWorkingCopyUserTaskViewModelAggregateService ioc, UserTaskViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
            
            this.Header = new UserTaskHeaderViewModel(this._input.UserTask.ChildTasks.First().ChildName, null, this._input.UserTask.Creator, this._input.UserTask.CreatorDate, this._input.Connection.Identity());
        }
        
        // The overview must be created and initialised before Orchestration, because Orchestration
        // reads its ChildTasks, and First throws if that list is empty. The writer lock is held
        // until both registrations are done, so a message handled straight after registration
        // waits for this first pass to end. If the token is cancelled while waiting for the lock,
        // nothing is created or registered, and OperationEnded still runs.
        public async Task Initialise()
        {
            this.OperationStarted();
            try
            {
                using (await this._taskLock.WriterLockAsync(this._input.CancellationToken))
                {
                    this._overview = await this._dispatcherProvider.InvokeAsync(() => this._ioc.CreateUserTaskOverviewViewModel(new GetWorkingCopyUserTaskOverviewViewModelInput(this._input.UserTask, this._input.ViewId, this._input.Connection, this._input.CancellationToken)), DispatcherPriority.Normal, this._input.CancellationToken);
                    await this._overview.Initialise();

                    await Orchestration(this._overview.ChildTasks.First());

                    // Both registrations use the (ViewId, UserTaskId) pair as their token, and
                    // Dispose removes them through Unregister.
                    this._ioc.ApplicationMessenger.Register<ChildTaskProgressedMessage>(this, (this._input.ViewId, this._input.UserTask.UserTaskId), async n => await this.ChildTaskProgressed(n), true);
                    this._ioc.ApplicationMessenger.Register<ChildTaskRemovedMessage>(this, (this._input.ViewId, this._input.UserTask.UserTaskId), async n => await this.ChildTaskRemoved(n), true);
                }
            }
            finally
            {
                this.OperationEnded();
            }
        }

        // Asks the server to cancel the whole user task through the cancel unit of work; Content
        // is not changed here.
        private async Task CancelTask()
        {
            this.OperationStarted();
            try
            {
                await this._ioc.CancelUserTaskUow(new CancelUserTaskUowInput(this._input.UserTask.UserTaskId, this._input.Connection, this._input.CancellationToken)).Run();
            }
            finally
            {
                this.OperationEnded();
            }
        }

        // Runs orchestration for the added child under the same writer lock as the other handlers.
        private async Task ChildTaskAdded(ChildTaskAddedMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }
            
            using (await this._taskLock.WriterLockAsync(this._input.CancellationToken))
            {
                await Orchestration(message.ChildTask);
            }
        }
        
        // The debug line before the lock and the one after orchestration bracket both the wait for
        // the lock and the pass itself.
        private async Task ChildTaskProgressed(ChildTaskProgressedMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }
            
            Serilog.Log.Debug($"{this}: Child Task Progressed {message?.ChildTask?.Action?.ActionInformation?.UserTaskId}");
            using (await this._taskLock.WriterLockAsync(this._input.CancellationToken))
            {
                await Orchestration(message.ChildTask);
                Serilog.Log.Debug($"{this}: Child Task Progress complete {message?.ChildTask?.Action?.ActionInformation?.UserTaskId}");
            }
        }

        // Removes the matching child from the overview, then chooses what to show from the
        // children that remain.
        private async Task ChildTaskRemoved(ChildTaskRemovedMessage notification)
        {
            if (notification == null)
            {
                throw new ArgumentNullException(nameof(notification));
            }

            using (await this._taskLock.WriterLockAsync(this._input.CancellationToken))
            {
                var task = this._overview.ChildTasks.FirstOrDefault(i => i.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);
                if (task != null)
                {
                    // The removal goes through the dispatcher, the same path used to create the
                    // overview; when no child has that ChildTaskId, nothing is removed.
                    await this._dispatcherProvider.InvokeAsync(() => this._overview.ChildTasks.Remove(task), DispatcherPriority.Normal, this._input.CancellationToken);
                }

                // The overview stays on screen unless exactly one child remains, it is
                // client-interactive and no child is server-automated. For example, two remaining
                // children give the overview, while a single ClientInteractive child gives its
                // action view and that view's Next command; if no view resolves, Content and Next
                // both become null.
                var currentTask = this._overview.ChildTasks.FirstOrDefault(i => i.Action.ActionInformation.ActionType == ActionTypeDto.ClientInteractive);
                if (currentTask == null || 
                    this._overview.ChildTasks.Count == 0 || 
                    this._overview.ChildTasks.Count > 1 || 
                    this._overview.ChildTasks.Any(i => i.Action.ActionInformation.ActionType == ActionTypeDto.ServerAutomated))
                {
                    this.Content = this._overview;
                    this.Header.Subtitle = this.Content;
                    this.Next = null;
                    return;
                }

                this.Content = await CreateAction(currentTask.Action.ActionInformation, currentTask.Action.ActionTaskItem);
                this.Next = (this.Content as IActionViewModel)?.Next;
                this.Header.Subtitle = this.Content;
            }
        }

        // Chooses the panel content for the child passed by Initialise or by a message. Any
        // exception inside the try is logged and the overview is shown instead, so callers never
        // receive it; only a null child throws, before the try.
        private async Task Orchestration(IChildTaskViewModel currentChildTaskViewModel)
        {
            if (currentChildTaskViewModel == null) throw new ArgumentNullException(nameof(currentChildTaskViewModel));
            try
            {
                Serilog.Log.Debug($"{this}:  { nameof(Orchestration)} - Processing {currentChildTaskViewModel?.Action?.ActionInformation?.UserTaskId} {currentChildTaskViewModel.Action.ActionInformation.ActionIdentifier}");

                // A count other than one, or any server-automated child, normally means the
                // overview. The exception is a list that holds a child with the
                // ReportGetWorkingCopyIssues action identifier: for example, two children where
                // one reports issues go on to the per-child checks below.
                if (this._overview.ChildTasks.Count == 0 || this._overview.ChildTasks.Count > 1 || this._overview.ChildTasks.Any(i => i.Action.ActionInformation.ActionType == ActionTypeDto.ServerAutomated))
                {
                    if (!this._overview.ChildTasks.Any(i => i.Action.ActionInformation.ActionIdentifier is ReportGetWorkingCopyIssuesActionIdentifier))
                    {
                        this.Header.Subtitle = this._overview;
                        this.Content = this._overview;
                        this.Next = null;
                        return;
                    }
                }

                if (currentChildTaskViewModel.Action.ActionInformation.ActionType == ActionTypeDto.ClientInteractive)
                {
                    Serilog.Log.Debug($"{this}:  { nameof(Orchestration)} - Client interactive, set as content {currentChildTaskViewModel.Action.ActionInformation.ActionIdentifier}");

                    // When no action view resolves, the first child's own Action becomes the
                    // subtitle. Content and Next change only when the result is an
                    // IActionViewModel; otherwise the previous content stays.
                    var overviewViewModel = (await CreateAction(currentChildTaskViewModel.Action.ActionInformation, currentChildTaskViewModel.Action.ActionTaskItem)) ?? this._overview.ChildTasks.First().Action;
                    this.Header.Subtitle = overviewViewModel;

                    if (overviewViewModel is IActionViewModel actionViewModel)
                    {
                        this.Content = overviewViewModel;
                        this.Next = actionViewModel.Next;
                    }
                }
                else
                {
                    Serilog.Log.Debug($"{this}: { nameof(Orchestration)} - {currentChildTaskViewModel.Action.ActionInformation.ActionIdentifier} Set content to null");

                    // A child that is not client-interactive is shown through the overview, with
                    // no Next step.
                    this.Content = this._overview;
                    this.Header.Subtitle = this._overview;
                    this.Next = null;
                }
            }
            catch (Exception e)
            {
                Serilog.Log.Warning($"{this}: {nameof(Orchestration)} failed");
                Serilog.Log.Error(e.ToString());
                // Next keeps its previous value on this failure path.
                this.Content = this._overview;
                this.Header.Subtitle = this.Content;
            }
            finally
            {
                Serilog.Log.Debug($"{this}: {nameof(Orchestration)} {currentChildTaskViewModel?.Action?.ActionInformation?.UserTaskId} {currentChildTaskViewModel.Action.ActionInformation.ActionIdentifier} complete");
            }
        }

        // Wraps the given items in a list for the overload below; a single item becomes a
        // one-element list.
        private async Task<IViewModel> CreateAction(ActionInformation actionInformation, params ActionTaskItem[] actionTaskItems)
        {
            return await CreateAction(actionInformation, actionTaskItems.ToList());
        }

        private async Task<IViewModel> CreateAction(ActionInformation actionInformation, IEnumerable<ActionTaskItem> actionTaskItems)
        {
            if (actionInformation == null)
            {
                throw new ArgumentNullException(nameof(actionInformation));
            }

            var actionInput = new ActionViewModelInput(actionInformation, actionTaskItems.ToList(), this._input.Connection, this._input.CancellationToken);
            // The view model is resolved on the dispatcher under a key equal to the runtime type
            // name of the action identifier, so each identifier class maps to its own
            // registration. A null resolution is returned as null, and each caller handles that
            // case in its own way.
            var actionViewModel = await this._dispatcherProvider.InvokeAsync(() => this._ioc.CreateActionViewModel(actionInput, new IocKey(actionInformation.ActionIdentifier.GetType().Name)).ResolvedType, DispatcherPriority.Normal, this._input.CancellationToken);
            if (actionViewModel != null)
            {
                actionViewModel.Initialise();
                return actionViewModel;
            }

            return null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
  
        // Unregisters first so no further messages start orchestration, then sets Content to null
        // so the setter disposes the current action view; the overview is disposed separately
        // because the setter skips it.
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._ioc.ApplicationMessenger.Unregister(this);
                this.Content = null;
                this._overview?.Dispose();
            }
        }
    }
}
