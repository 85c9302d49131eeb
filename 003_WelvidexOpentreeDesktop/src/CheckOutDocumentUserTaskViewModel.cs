/*
 * Decides whether the body of one document check-out user task shows the overview of its child
 * tasks or a single interactive action view model. Initialise builds the overview on the
 * dispatcher and runs Orchestration once for the first child task. It then subscribes to progress
 * and removal messages scoped to this view and user task. Every shown path that changes Content,
 * Header.Subtitle or Next runs under the writer side of _taskLock, so these passes never
 * interleave. Swapping Content disposes the previous action view model and rebuilds the Cancel
 * command, and Dispose unsubscribes before releasing the content and the overview.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl;

using Welvidex.Opentree.Application;

using Nito.AsyncEx;

using Serilog;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Resolved under two keys, so the same view model serves both the plain check-out task and the
    /// check-out-and-open task.
    /// </summary>
    [IocType(Keys = new string[]
    {
        "DocumentCheckoutTaskIdentifier",
        "DocumentCheckoutAndOpenTaskIdentifier"
    })]
    internal class CheckOutDocumentUserTaskViewModel : AbstractViewModel, ICheckOutDocumentUserTaskViewModel
    {
        public Guid UserTaskId => _input.UserTask.UserTaskId;

        private readonly ICheckOutDocumentUserTaskViewModelAggregateService _ioc;

        private readonly UserTaskViewModelInput _input;

        private IUserTaskHeaderViewModel _header;
        public IUserTaskHeaderViewModel Header
        {
            get => _header;
            set
            {
                _header = value;
                OnPropertyChanged(nameof(Header));
            }
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        private IViewModel _content;
        public IViewModel Content
        {
            get => _content;
            set
            {
                // The overview lives across swaps and is disposed separately in Dispose, so it is
                // excluded here. Cancel is reset only on this disposing path; a new command is
                // created below only when the new content allows cancelling.
                if (_content is { } && !_content.Equals(_overview))
                {
                    if (_content is IDisposable disposable)
                    {
                        Cancel = null;
                        disposable.Dispose();
                    }
                }

                _content = value;

                // Action and overview-action contents expose CanCancel through separate
                // interfaces, hence two branches building the same command; its CanExecute is
                // false while IsBusy is set.
                if (_content is IActionViewModel actionViewModel && actionViewModel.ActionInformation.CanCancel)
                {
                    Cancel = new RelayCommand(async (o) => await CancelTask(), p => !IsBusy);
                }
                else if (_content is IOverviewActionViewModel overviewAction && overviewAction.ActionInformation.CanCancel)
                {
                    Cancel = new RelayCommand(async (o) => await CancelTask(), p => !IsBusy);
                }

                OnPropertyChanged(nameof(Content));
            }
        }

        // Used as an async mutex: every shown caller takes the writer lock, which serialises
        // Initialise and the message handlers so two Orchestration passes cannot overlap. Waits
        // honour the input cancellation token.
        private readonly AsyncReaderWriterLock _taskLock = new AsyncReaderWriterLock();

        private ICheckOutDocumentUserTaskOverviewViewModel _overview;

        public CheckOutDocumentUserTaskViewModel(ICheckOutDocumentUserTaskViewModelAggregateService ioc, UserTaskViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The title comes from the first child task, so the input's user task must contain at
            // least one child task or First throws InvalidOperationException.
            Header = new UserTaskHeaderViewModel(_input.UserTask.ChildTasks.First().ChildName, null, _input.UserTask.Creator, _input.UserTask.CreatorDate, _input.Connection.Identity());
        }

        public async Task Initialise()
        {
            // OperationStarted and OperationEnded bracket the work in try/finally, so the end call
            // runs even when creating or initialising the overview fails.
            OperationStarted();

            try
            {
                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    // The overview factory call is marshalled through the dispatcher, and the
                    // overview must be created and initialised before Orchestration reads its
                    // ChildTasks.
                    _overview = await _dispatcherProvider.InvokeAsync(() =>
                    {
                        return _ioc.CreateUserTaskOverviewViewModel.Invoke(new CheckOutDocumentUserTaskOverviewViewModelInput(_input.UserTask, _input.ViewId, _input.Connection, _input.CancellationToken));
                    }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);

                    await _overview.Initialise();

                    // Uses the overview's first child task, not the input's, so the overview must
                    // hold at least one child after its Initialise.
                    await Orchestration(_overview.ChildTasks.First());

                    // Subscribing only after the first pass means no handler can run against a
                    // null _overview. The (ViewId, UserTaskId) token limits delivery to this task
                    // in this view.
                    _ioc.ApplicationMessenger.Register<ChildTaskProgressedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), async n => await ChildTaskProgressed(n), true);
                    _ioc.ApplicationMessenger.Register<ChildTaskRemovedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), async n => await ChildTaskRemoved(n), true);
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        private ICommand _cancel;
        public ICommand Cancel
        {
            get => _cancel;
            private set
            {
                _cancel = value;
                OnPropertyChanged(nameof(Cancel));
            }
        }

        private ICommand _next;
        public ICommand Next
        {
            get => _next;
            private set
            {
                _next = value;
                OnPropertyChanged(nameof(Next));
            }
        }

        #region private methods

        // Cancels the whole user task through the cancel unit of work, not just the current child.
        // An exception still resets the busy bracket and then propagates into the command's async
        // lambda.
        private async Task CancelTask()
        {
            OperationStarted();

            try
            {
                await Opentree.UnitOfWorkExtensions.Run(_ioc.CancelUserTaskUow.Invoke(new CancelUserTaskUowInput(_input.UserTask.UserTaskId, _input.Connection, _input.CancellationToken)));
            }
            finally
            {
                OperationEnded();
            }
        }

        // Runs the same locked Orchestration pass as ChildTaskProgressed, driven by a newly added
        // child task.
        private async Task ChildTaskAdded(ChildTaskAddedMessage message)
        {
            if (message == null) throw new ArgumentNullException(nameof(message));

            using (await _taskLock.WriterLockAsync(_input.CancellationToken))
            {
                await Orchestration(message.ChildTask);
            }
        }

        private async Task ChildTaskProgressed(ChildTaskProgressedMessage message)
        {
            if (message == null) throw new ArgumentNullException(nameof(message));

            // message is already non-null here, but the null-conditional chain still tolerates a
            // missing ChildTask or Action when logging.
            Log.Debug($"{this}: Child Task Progressed {message?.ChildTask?.Action?.ActionInformation?.UserTaskId}");
            using (await _taskLock.WriterLockAsync(_input.CancellationToken))
            {
                await Orchestration(message.ChildTask);
                Log.Debug($"{this}: Child Task Progress complete {message?.ChildTask?.Action?.ActionInformation?.UserTaskId}");
            }
        }

        private async Task ChildTaskRemoved(ChildTaskRemovedMessage notification)
        {
            if (notification == null) throw new ArgumentNullException(nameof(notification));

            using (await _taskLock.WriterLockAsync(_input.CancellationToken))
            {
                // Matches by ChildTaskId. An unknown id leaves the collection unchanged, but the
                // content is still re-evaluated below.
                var task = _overview.ChildTasks.FirstOrDefault(i => i.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);
                if (task != null)
                {
                    await _dispatcherProvider.InvokeAsync(() => { return _overview.ChildTasks.Remove(task); }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
                }


                // After removal, an action view is shown only when exactly one child remains, it
                // is client interactive, and it is not the report-checkout-issues action. For
                // example, with children [A interactive, B server automated], removing B leaves A
                // alone and interactive, so A's action becomes Content. Every other case falls
                // back to the overview with no Next.
                var reportIssue = _overview.ChildTasks.FirstOrDefault(i => i.Action.ActionInformation.ActionType == ActionTypeDto.ClientInteractive);
                if (reportIssue == null || _overview.ChildTasks.Count == 0 || _overview.ChildTasks.Count > 1 || _overview.ChildTasks.Any(i => i.Action.ActionInformation.ActionType == ActionTypeDto.ServerAutomated) || _overview.ChildTasks.Any(i => i.Action.ActionInformation.ActionIdentifier is ReportCheckoutIssuesActionIdentifier))
                {
                    Content = _overview;
                    Header.Subtitle = Content;
                    Next = null;
                    return;   
                }

                // CreateAction can return null, in which case Content, the subtitle and Next all
                // become null.
                Content = await CreateAction(reportIssue.Action.ActionInformation, reportIssue.Action.ActionTaskItem);
                Header.Subtitle = Content;
                Next = (Content as IActionViewModel)?.Next;
            }
        }


        // Chooses what the body shows for one child task. No children, more than one, any
        // server-automated child or any report-checkout-issues child all force the overview.
        // Otherwise a client-interactive child gets its own action view model, and any other type
        // shows the overview. Exceptions are logged, not rethrown.
        private async Task Orchestration(IChildTaskViewModel currentChildTaskViewModel)
        {
            if (currentChildTaskViewModel == null) throw new ArgumentNullException(nameof(currentChildTaskViewModel));

            try
            {
                Log.Debug($"{this}:  {nameof(Orchestration)} - Processing {currentChildTaskViewModel?.Action?.ActionInformation?.UserTaskId} {currentChildTaskViewModel.Action.ActionInformation.ActionIdentifier}");

                if (_overview.ChildTasks.Count == 0 || _overview.ChildTasks.Count > 1 || _overview.ChildTasks.Any(i => i.Action.ActionInformation.ActionType == ActionTypeDto.ServerAutomated) || _overview.ChildTasks.Any(i => i.Action.ActionInformation.ActionIdentifier is ReportCheckoutIssuesActionIdentifier))
                {
                    Header.Subtitle = _overview;
                    Content = _overview;
                    Next = null;
                    return;
                }

                if (currentChildTaskViewModel.Action.ActionInformation.ActionType == ActionTypeDto.ClientInteractive)
                {
                    Log.Debug($"{this}:  {nameof(Orchestration)} - Client interactive, set as content {currentChildTaskViewModel.Action.ActionInformation.ActionIdentifier}");

                    var header = await CreateAction(currentChildTaskViewModel.Action.ActionInformation, currentChildTaskViewModel.Action.ActionTaskItem);
                    // When the action type resolves to no IActionViewModel, CreateAction returns
                    // null and the subtitle falls back to the first child's Action. Content and
                    // Next then change only if that fallback is itself an IActionViewModel.
                    header = header ?? _overview.ChildTasks.First().Action;

                    Header.Subtitle = header;

                    if (header is IActionViewModel actionViewModel)
                    {
                        Content = actionViewModel;
                        Next = actionViewModel.Next;
                        return;
                    }
                }
                else
                {
                    Log.Debug($"{this}: {nameof(Orchestration)} - {currentChildTaskViewModel.Action.ActionInformation.ActionIdentifier} Set content to null");
                    Content = _overview;
                    Header.Subtitle = _overview;
                    Next = null;
                }
            }
            catch (Exception e)
            {
                // After logging, Content falls back to the overview while Next keeps whatever
                // value it had before.
                Log.Warning($"{this}: {nameof(Orchestration)} failed");
                Log.Error(e.ToString());
                Content = _overview;
                Header.Subtitle = Content;
            }
            finally
            {
                Log.Debug($"{this}: {nameof(Orchestration)} {currentChildTaskViewModel?.Action?.ActionInformation?.UserTaskId} {currentChildTaskViewModel.Action.ActionInformation.ActionIdentifier} complete");
            }
        }


        // Convenience overload for one or more items; the array is turned into a list and passed
        // to the enumerable overload.
        private async Task<IViewModel> CreateAction(ActionInformation actionInformation, params ActionTaskItem[] actionTaskItems)
        {
            return await CreateAction(actionInformation, actionTaskItems.ToList());
        }

        private async Task<IViewModel> CreateAction(ActionInformation actionInformation, IEnumerable<ActionTaskItem> actionTaskItems)
        {
            if (actionInformation == null) throw new ArgumentNullException(nameof(actionInformation));

            var actionInput = new ActionViewModelInput(actionInformation, actionTaskItems.ToList(), _input.Connection, _input.CancellationToken);
            var result = await _dispatcherProvider.InvokeAsync(() =>
            {
                // Resolution runs on the dispatcher and is keyed by the runtime type name of the
                // action identifier. For example, an identifier of type
                // ReportCheckoutIssuesActionIdentifier looks up the key
                // "ReportCheckoutIssuesActionIdentifier".
                return _ioc.CreateActionViewModel
                    .Invoke(actionInput, new IocKey(actionInformation.ActionIdentifier.GetType().Name))
                    .ResolvedType;
            }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);

            // Only IActionViewModel results are initialised and returned; any other resolved type
            // yields null.
            if (result is IActionViewModel actionViewModel)
            {
                actionViewModel.Initialise();
                return actionViewModel;
            }

            return null;
        }

        #endregion


        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Unregistering first stops message handlers from starting a new Orchestration during
        // teardown. Setting Content to null runs the setter, which disposes the current content if
        // it is disposable and not the overview. The overview is then disposed last, so it is not
        // disposed twice here.
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _ioc.ApplicationMessenger.Unregister(this);
                Content = null;
                // The overview is only set in Initialise, so it may still be null here.
                _overview?.Dispose();
            }
        }
        #endregion
    }
}
