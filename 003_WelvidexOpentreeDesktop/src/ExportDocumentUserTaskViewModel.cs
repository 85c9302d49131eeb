/*
 * Drives the panel for one export user task, choosing whether it shows an overview of the task's
 * child tasks or an interactive action view-model for a single child task. Initialise creates the
 * overview on the dispatcher, picks a starting child task, runs Orchestration, and then subscribes
 * to progress and removal messages for this view and task. Initialise and every message handler
 * take the same async writer lock, so orchestration and removals run one at a time. Setting
 * Content disposes the previous non-overview content and rebuilds Cancel, and Next mirrors the
 * shown action's Next command. Dispose unregisters the messages, clears Content and disposes the
 * overview.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl;
using Nito.AsyncEx;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Registered with the container under this key.
    /// </summary>
    [IocType(Keys = new[] { "DocumentExportTaskIdentifier" })]
    internal class ExportDocumentUserTaskViewModel : AbstractViewModel, IExportDocumentUserTaskViewModel
    {
        // Supplies the factories for the overview, the action view-models and the cancel unit of
        // work, plus the application messenger used for subscriptions.
        private readonly IExportDocumentUserTaskViewModelAggregateService _ioc;

        // Carries the user task, view id, connection and cancellation token, which are passed on
        // to every factory and unit of work this class calls.
        private readonly UserTaskViewModelInput _input;
        private IUserTaskHeaderViewModel _header;
        private bool _isExpanded;
        private IViewModel _content;
        // Only writer locks are taken, so each holder runs exclusively; waiting for the lock
        // honours the input's cancellation token and throws if it is cancelled.
        private readonly AsyncReaderWriterLock _taskLock = new AsyncReaderWriterLock();
        // Kept for the lifetime of this view-model: the Content setter never disposes it, even
        // when other content replaces it, so it is disposed only in Dispose.
        private IExportDocumentUserTaskOverviewViewModel _overview;
        private ICommand _cancel;
        private ICommand _next;

        /// <inheritdoc />
        public Guid UserTaskId => _input.UserTask.UserTaskId;

        /// <inheritdoc />
        public IUserTaskHeaderViewModel Header
        {
            get => _header;
            set
            {
                _header = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public IViewModel Content
        {
            get => _content;
            set
            {
                // Dispose previous content if disposable.
                if (_content != null && !_content.Equals(_overview) && _content is IDisposable currentDisposable)
                {
                    // Cleared before the old content is disposed so no command tied to it
                    // survives; it is rebuilt below only when the new content allows cancelling.
                    // If the old content was the overview or not disposable, the old Cancel is
                    // left in place.
                    Cancel = null;
                    currentDisposable.Dispose();
                }

                // Set the content.
                _content = value;

                // Set commands to allow cancellation if supported.
                if (_content is IActionViewModel { ActionInformation: { CanCancel: true } })
                {
                    // The can-execute check disables the command while IsBusy is true, which
                    // includes the time CancelTask itself is running.
                    Cancel = new RelayCommand(async o => await CancelTask(), o => !IsBusy);
                }
                else if (_content is IOverviewActionViewModel { ActionInformation: { CanCancel: true } })
                {
                    // Overview actions that report CanCancel get the same command as full action
                    // view-models.
                    Cancel = new RelayCommand(async o => await CancelTask(), o => !IsBusy);
                }

                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public ICommand Cancel
        {
            get => _cancel;
            private set
            {
                _cancel = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public ICommand Next
        {
            get => _next;
            private set
            {
                _next = value;
                OnPropertyChanged();
            }
        }

        // Builds the header from the first child task's name, so a user task with no child tasks
        // makes First throw here.
        public ExportDocumentUserTaskViewModel(IExportDocumentUserTaskViewModelAggregateService ioc, UserTaskViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            Header = new UserTaskHeaderViewModel(_input.UserTask.ChildTasks.First().ChildName, null, _input.UserTask.Creator, _input.UserTask.CreatorDate, _input.Connection.Identity());
        }

        /// <inheritdoc />
        public async Task Initialise()
        {
            // Paired with OperationEnded in finally, so the busy state is cleared even when
            // waiting for the lock or building the overview throws.
            OperationStarted();
            try
            {
                // The lock is held for all of setup, and the handlers registered at the end wait
                // on this same lock, so none of them can run before the first orchestration has
                // finished.
                using (await _taskLock.WriterLockAsync(_input.CancellationToken))
                {
                    // Create the overview view-model.
                    _overview = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateUserTaskOverviewViewModel(new ExportDocumentUserTaskOverviewViewModelInput(_input.UserTask, _input.ViewId, _input.Connection, _input.CancellationToken)), DispatcherPriority.Normal, _input.CancellationToken);
                    // The overview is built on the dispatcher but initialised here, after creation
                    // has returned.
                    await _overview.Initialise();

                    // Find the initial current item, use first if not possible.
                    var currentChildTaskViewModel = _overview.ChildTasks.FirstOrDefault(t => !(t.Action.ActionInformation.ActionIdentifier is DeduplicateAllTasksActionIdentifier)) ?? _overview.ChildTasks.First();
                    // For example, with child tasks [deduplicate, select export files] the
                    // select-export-files task is chosen; with only a deduplicate task, that task
                    // is used. If there are no child tasks at all, First throws and Initialise
                    // fails.
                    await Orchestration(currentChildTaskViewModel);

                    // Register to receive changes to child tasks.
                    _ioc.ApplicationMessenger.Register<ChildTaskProgressedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), async n => await ChildTaskProgressed(n), true);
                    _ioc.ApplicationMessenger.Register<ChildTaskRemovedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), async n => await ChildTaskRemoved(n), true);
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        // Runs the cancel unit of work for this user task; IsBusy stays true meanwhile, which
        // disables the Cancel command.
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

        // Re-runs Orchestration for the added child task under the writer lock.
        private async Task ChildTaskAdded(ChildTaskAddedMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            using (await _taskLock.WriterLockAsync(_input.CancellationToken))
            {
                await Orchestration(message.ChildTask);
            }
        }

        // Re-runs Orchestration for the child task named in the message, so a progressed task can
        // switch the panel between its action view and the overview.
        private async Task ChildTaskProgressed(ChildTaskProgressedMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            Log.Debug($"{this}: Child Task Progressed {message?.ChildTask?.Action?.ActionInformation?.UserTaskId}");
            using (await _taskLock.WriterLockAsync(_input.CancellationToken))
            {
                await Orchestration(message.ChildTask);
                Log.Debug($"{this}: Child Task Progress complete {message?.ChildTask?.Action?.ActionInformation?.UserTaskId}");
            }
        }

        private async Task ChildTaskRemoved(ChildTaskRemovedMessage notification)
        {
            if (notification == null)
            {
                throw new ArgumentNullException(nameof(notification));
            }

            using (await _taskLock.WriterLockAsync(_input.CancellationToken))
            {
                // Find and remove the child task view-model that corresponds with the notification.
                var task = _overview.ChildTasks.FirstOrDefault(i => i.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);
                if (task != null)
                {
                    // The removal goes through the dispatcher, the same way the overview itself
                    // was created.
                    await _dispatcherProvider.InvokeAsync(() => _overview.ChildTasks.Remove(task), DispatcherPriority.Normal, _input.CancellationToken);
                }

                // If there is any user interaction needed then set that as the content, otherwise use the overview for display.
                var actionTask = _overview.ChildTasks.FirstOrDefault(i => i.Action.ActionInformation.ActionType == ActionTypeDto.ClientInteractive);
                // For example, if one ClientInteractive task remains and none is ServerAutomated,
                // the else branch shows that task's action. If two tasks remain, or none is
                // ClientInteractive, the overview is shown and Next is cleared.
                if (actionTask == null || 
                    _overview.ChildTasks.Count == 0  || 
                    _overview.ChildTasks.Count > 1 || 
                    _overview.ChildTasks.Any(i=>i.Action.ActionInformation.ActionType == ActionTypeDto.ServerAutomated))
                {
                    Content = _overview;
                    Header.Subtitle = Content;
                    Next = null;
                }
                else
                {
                    // CreateAction may return null, in which case Content becomes null and Next
                    // becomes null through the conditional access.
                    Content = await CreateAction(actionTask.Action.ActionInformation, actionTask.Action.ActionTaskItem);
                    Header.Subtitle = Content;
                    Next = (Content as IActionViewModel)?.Next;
                }
            }
        }

        // Picks the panel content for a child task. If the task count is zero or more than one, or
        // any task is ServerAutomated, the overview is shown unless some child is a
        // download-location or export-files selection. Otherwise a ClientInteractive task gets its
        // own action view-model, and any other task shows the overview. For example, with tasks
        // [select export files (ClientInteractive), deduplicate (ServerAutomated)] and the first
        // as current, the overview gate is skipped and the selection action is shown.
        private async Task Orchestration(IChildTaskViewModel currentChildTaskViewModel)
        {
            if (currentChildTaskViewModel == null)
            {
                throw new ArgumentNullException(nameof(currentChildTaskViewModel));
            }

            try
            {
                Log.Debug($"{this}:  {nameof(Orchestration)} - Processing {currentChildTaskViewModel?.Action?.ActionInformation?.UserTaskId} {currentChildTaskViewModel.Action.ActionInformation.ActionIdentifier}");

                // Ask overview for header display if more than 1 child task.
                if (_overview.ChildTasks.Count == 0 || 
                    _overview.ChildTasks.Count > 1 || 
                    _overview.ChildTasks.Any(i=>i.Action.ActionInformation.ActionType == ActionTypeDto.ServerAutomated))
                {
                    // A pending download-location or export-files selection keeps the interactive
                    // path open even when several child tasks exist.
                    if (!_overview.ChildTasks.Any(i => i.Action.ActionInformation.ActionIdentifier is SelectDocumentDownloadLocationActionIdentifier))
                    {
                        if (!_overview.ChildTasks.Any(i => i.Action.ActionInformation.ActionIdentifier is SelectExportFilesActionIdentifier))
                        {
                            Header.Subtitle = _overview;
                            Content = _overview;
                            Next = null;
                            return;
                        }
                    }
                }

                // If it is client side interaction use as content.
                if (currentChildTaskViewModel.Action.ActionInformation.ActionType == ActionTypeDto.ClientInteractive)
                {
                    Log.Debug($"{this}:  {nameof(Orchestration)} - Client interactive, set as content {currentChildTaskViewModel.Action.ActionInformation.ActionIdentifier}");

                    // Set header subtitle to view.
                    var action = await CreateAction(currentChildTaskViewModel.Action.ActionInformation, currentChildTaskViewModel.Action.ActionTaskItem) ?? _overview.ChildTasks.First().Action;
                    // When CreateAction returns null, the first child's overview action is used
                    // instead. If the result is not an IActionViewModel, only the subtitle
                    // changes, and Content and Next keep their previous values.
                    Header.Subtitle = action;

                    // Set as content.
                    if (action is IActionViewModel actionViewModel)
                    {
                        // Going through the Content setter disposes the previous action content
                        // and rebuilds Cancel for the new one.
                        Content = action;
                        Next = actionViewModel.Next;
                        return;
                    }
                }
                else
                {
                    Log.Debug($"{this}: {nameof(Orchestration)} - {currentChildTaskViewModel.Action.ActionInformation.ActionIdentifier} Set content to null");

                    // A current task that is not client interactive always leads back to the
                    // overview with no Next command.
                    Content = _overview;
                    Header.Subtitle = _overview;
                    Next = null;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so Initialise and the message handlers
                // carry on. Next keeps whatever value it had before the failure.
                Log.Warning($"{this}: {nameof(Orchestration)} failed");
                Log.Error(ex.ToString());

                // Fall back to overview.
                Content = _overview;
                Header.Subtitle = Content;
            }
            finally
            {
                // Runs after early returns too, so every orchestration logs its completion.
                Log.Debug($"{this}: {nameof(Orchestration)} {currentChildTaskViewModel?.Action?.ActionInformation?.UserTaskId} {currentChildTaskViewModel.Action.ActionInformation.ActionIdentifier} complete");
            }
        }

        // Wraps the item arguments into a list for the main overload; a single item becomes a
        // one-element list.
        private async Task<IViewModel> CreateAction(ActionInformation actionInformation, params ActionTaskItem[] actionTaskItems) => await CreateAction(actionInformation, actionTaskItems.ToList());

        // Creates the action view-model for an action, resolved by the type name of its
        // identifier. For example, an identifier of type SelectExportFilesActionIdentifier
        // resolves the key "SelectExportFilesActionIdentifier".
        private async Task<IViewModel> CreateAction(ActionInformation actionInformation, IEnumerable<ActionTaskItem> actionTaskItems)
        {
            if (actionInformation == null)
            {
                throw new ArgumentNullException(nameof(actionInformation));
            }

            var actionInput = new ActionViewModelInput(actionInformation, actionTaskItems.ToList(), _input.Connection, _input.CancellationToken);
            // The container resolves the view-model on the dispatcher, and ResolvedType is what
            // the factory returns.
            var action = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateActionViewModel(actionInput, new IocKey(actionInformation.ActionIdentifier.GetType().Name)).ResolvedType, DispatcherPriority.Normal, _input.CancellationToken);
            if (action != null)
            {
                // Initialise is started but not awaited, so the view-model is returned and shown
                // while it is still loading.
                _ = action.Initialise();
                return action;
            }

            // Returned when the factory resolved nothing; callers fall back as described above.
            return null;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Deregister events.
                _ioc.ApplicationMessenger.Unregister(this);

                // Dispose managed resources.
                Content = null;
                // Content was set to null just before, and its setter disposes any action content.
                // That setter skips the overview, so the overview is disposed here instead.
                _overview?.Dispose();
            }
        }
    }
}
