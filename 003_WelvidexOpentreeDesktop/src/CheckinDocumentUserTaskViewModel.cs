/*
 * Drives the view for a document check-in user task and is registered under the key
 * "DocumentCheckinTaskIdentifier". Initialise creates and initialises an overview, shows it as
 * Content, and only then subscribes to messages. A selected child task replaces Content with a
 * newly created action view model. A removed child task leaves the overview, and the next
 * interactive child, or else the overview, is shown. A continue message calls OnNext on the
 * matching children's actions together. The Close command returns to the overview. Assigning
 * Content rewires Cancel and Next and disposes replaced content other than the overview.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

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

    [IocType(Keys = new[] { "DocumentCheckinTaskIdentifier" })]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:Warning", Justification =
        "This class requires knowledge of many objects for its constructon and maintainability, therefore being coupled to many common domain objects is appropriate.")]
    internal class CheckinDocumentUserTaskViewModel : AbstractViewModel, ICheckinDocumentUserTaskViewModel
    {
        private readonly ICheckinDocumentUserTaskViewModelAggregateService _ioc;
        private readonly UserTaskViewModelInput _input;
        private IUserTaskHeaderViewModel _header;
        private bool _isExpanded = false;
        private IViewModel _content;
        // Null until Initialise assigns it; until then Close sets Content to null, which clears
        // both commands.
        private ICheckinDocumentUserTaskOverviewViewModel _overview;
        private ICommand _cancel;
        private ICommand _next;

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
                // Replaced content is disposed unless it is the overview; with no Done command
                // here, an action's Next always becomes Next whether or not it is final.
                if (_content is not null && !_content.Equals(_overview) && _content is IDisposable disp)
                {
                    Cancel = null;
                    Next = null;
                    disp.Dispose();
                }

                _content = value;

                if (_content is IActionViewModel vm)
                {
                    // Cancel exists only when the action allows cancelling and is disabled while
                    // busy.
                    Cancel = vm.ActionInformation.CanCancel ? new RelayCommand(async (o) => await CancelTask(), (o) => !IsBusy) : null;
                    Next = vm.Next;
                }
                else if (_content is IOverviewActionViewModel overview)
                {
                    Cancel = overview.ActionInformation.CanCancel ? new RelayCommand(async (o) => await CancelTask(), (o) => !IsBusy) : null;
                    Next = null;
                }
                else
                {
                    Cancel = null;
                    Next = null;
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

        // Created once in the constructor and never replaced, so it needs no change notification.
        public ICommand Close { get; }


        public CheckinDocumentUserTaskViewModel(ICheckinDocumentUserTaskViewModelAggregateService ioc, UserTaskViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // First() throws InvalidOperationException when the user task has no child tasks, so
            // the constructor fails for such a task.
            Header = new UserTaskHeaderViewModel(
                _input.UserTask.ChildTasks.First().ChildName,
                null,
                _input.UserTask.Creator,
                _input.UserTask.CreatorDate,
                _input.Connection.Identity());

            // Returning to the overview disposes the current action through the Content setter,
            // while the overview itself is kept.
            Close = new RelayCommand((o) => Content = _overview, (o) => !IsBusy);
        }


        public async Task Initialise()
        {
            OperationStarted();
            try
            {
                _overview = await _dispatcherProvider.InvokeAsync(() =>
                    _ioc.CreateUserTaskOverviewViewModel(
                        new CheckinDocumentUserTaskOverviewViewModelInput(
                            _input.UserTask,
                            _input.ViewId,
                            _input.Connection,
                            _input.CancellationToken)),
                    System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);

                await _overview.Initialise();

                //
                // ALWAYS Set the content & header BEFORE subscribing to the messages as these calls cause messages to be awaited or fired causing issues.
                //
                Content = _overview;
                Header.Subtitle = _overview;

                // Removal and selection messages are keyed by the (ViewId, UserTaskId) tuple,
                // limiting them to this view and task.
                _ioc.ApplicationMessenger.Register<ChildTaskRemovedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), async (n) => await ChildTaskRemoved(n), true);

                _ioc.ApplicationMessenger.Register<ChildTaskSelectedMessage>(this, (_input.ViewId, _input.UserTask.UserTaskId), async (n) => await ChildTaskSelected(n), true);

                // This registration is keyed by ViewId alone, so it receives continue messages
                // meant for any task in the view; the handler then keeps only child tasks it
                // knows.
                _ioc.ApplicationMessenger.Register<ContinueActiveTaskMessage>(this,
                _input.ViewId,
                true,
                async (n) =>
                {
                    OperationStarted();
                    try
                    {
                        // Keeps overview children whose ChildTaskId appears in the message; for
                        // example, a message listing A and C against overview children A, B and C
                        // selects A and C.
                        var activeViewModels = _overview.ChildTasks.Where(i => n.ChildTasks.Any(i2 => i2.ChildTaskId == i.Action.ActionTaskItem.ChildTaskId)).ToList();

                        // The OnNext calls run concurrently, and WhenAll waits for all of them
                        // before surfacing any exception; OperationEnded still runs in finally.
                        await Task.WhenAll(activeViewModels.Select(action => action.Action.OnNext()));
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }, false);
            }
            finally
            {
                OperationEnded();
            }
        }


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


        // Shows the selected child's action; a null result leaves the current Content unchanged.
        private async Task ChildTaskSelected(ChildTaskSelectedMessage n)
        {
            OperationStarted();
            try
            {
                var vm = await CreateAction(n.ActionInformation, n.TaskItems);

                if (vm is not null)
                {
                    Content = vm;
                }
            }
            finally
            {
                OperationEnded();
            }
        }


        private async Task ChildTaskRemoved(ChildTaskRemovedMessage notification)
        {
            if (notification == null)
            {
                throw new ArgumentNullException(nameof(notification));
            }

            var task = _overview.ChildTasks.FirstOrDefault(i => i.Action.ActionTaskItem.ChildTaskId == notification.ChildTaskId);
            if (task != null)
            {
                // The removal goes through the dispatcher provider. The interactive check below
                // runs even when no child matched the notification.
                _ = await _dispatcherProvider.InvokeAsync(() => _overview.ChildTasks.Remove(task),
                    System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
            }

            // With no interactive child left, the overview is shown again.
            if (!_overview.ChildTasks.Any(i => i.Action.ActionInformation.ActionType == ActionTypeDto.ClientInteractive))
            {
                Content = _overview;
            }
            else
            {
                // When we remove an action that was interactive, there may be more interactive actions in the Task List, select an re-raise that interactive action.
                var nextInteractive = _overview.ChildTasks.First(i => i.Action.ActionInformation.ActionType == ActionTypeDto.ClientInteractive);

                // A null result from CreateAction sets Content to null and clears both commands.
                Content = await CreateAction(nextInteractive.Action.ActionInformation, nextInteractive.Action.ActionTaskItem);
            }
        }


        private async Task<IActionViewModel> CreateAction(ActionInformation actionInformation, params ActionTaskItem[] actionTaskItems)
        {
            var action = await CreateAction(actionInformation, actionTaskItems.ToList());

            return action;
        }


        // Resolves an action view model keyed by the runtime type name of ActionIdentifier and
        // logs when none is returned. Initialise is started but not awaited, so callers get the
        // view model before its initialisation finishes, and any exception it raises is not
        // observed here.
        private async Task<IActionViewModel> CreateAction(ActionInformation actionInformation, IEnumerable<ActionTaskItem> actionTaskItems)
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

            if (action == null)
            {
                Log.Debug($"{this}: Warning.. not creating an action for {actionInformation.ActionIdentifier}");
                return null;
            }

            _ = action.Initialise();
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
                // Unregisters before clearing Content; the setter disposes the current content
                // unless it is the overview, which is disposed on the next line.
                _ioc.ApplicationMessenger.Unregister(this);
                Content = null;
                _overview?.Dispose();
            }
        }
        #endregion
    }
}
