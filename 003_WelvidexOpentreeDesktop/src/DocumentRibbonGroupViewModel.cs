/*
 * Backs the ribbon's document group with five commands that open, copy out, check out, check in
 * and force check in the documents selected in the explorer grid. The commands read state that
 * arrives through messenger callbacks keyed by the view id. AvailableTasksChangedMessage supplies
 * the task state and RowSelectionChangedMessage supplies the selected document rows, and each is
 * followed by a requery so the ribbon re-evaluates can-execute. Most commands find a matching task
 * definition in that state and hand it to StartTask, which runs the start-user-task unit of work
 * and announces the new task. Check-in instead continues an existing active task, and Dispose
 * unregisters every handler.
 */
namespace Welvidex.Opentree.Desktop
{
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.WebApi;
    using Serilog;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;

    /// <summary>
    /// Document ribbon group view model.
    /// </summary>
    [IocType]
    internal class DocumentRibbonGroupViewModel : AbstractViewModel, IDocumentRibbonGroupViewModel
    {
        private readonly IDocumentRibbonGroupViewModelAggregateService _ioc;

        private readonly DocumentRibbonGroupViewModelInput _input;

        /// <summary>
        /// Document rows from the latest selection message. Non-document rows are filtered out, so
        /// this can be empty while the grid still has a selection.
        /// </summary>
        private IList<ExplorerControl.GridView.IDocumentRowItemViewModel> _selectedDocuments = new List<ExplorerControl.GridView.IDocumentRowItemViewModel>();

        private bool _enabled = true;

        /// <summary>
        /// Task state from the latest AvailableTasksChangedMessage. It is null until the first
        /// message arrives, and the null-conditional checks in the Can methods keep Open, Check in,
        /// Check out and Copy out disabled until then.
        /// </summary>
        private AvailableTaskState _availableTasks;

        private readonly UserClientIdentityDto _identity;

        /// <summary>
        /// Initialises a new instance of the <see cref="DocumentRibbonGroupViewModel"/> class.
        /// </summary>
        /// <param name="ioc">The ioc.</param>
        /// <param name="input">The input.</param>
        public DocumentRibbonGroupViewModel(IDocumentRibbonGroupViewModelAggregateService ioc, DocumentRibbonGroupViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            _enabled = true;
            // Identity of the connected user, read once. It is used to match the owner of active
            // check-in tasks and is passed to the open and check-in eligibility checks.
            _identity = _input.Connection.Identity().Identity;

            Open = new RelayCommand(
                async _ =>
                {
                    OperationStarted();

                    try
                    {
                        // Check-out-and-open wins over plain open when both are offered. If
                        // neither task is present, First throws and the catch below logs it.
                        if (_availableTasks.SelectedDocumentsTasks.Any(i => i.TaskIdentity.TaskIdentifier is Application.DocumentCheckoutAndOpenTaskIdentifier))
                        {
                            var checkoutAndOpenTaskDto = _availableTasks.SelectedDocumentsTasks.First(i => i.TaskIdentity.TaskIdentifier is Application.DocumentCheckoutAndOpenTaskIdentifier);
                            await StartTask(checkoutAndOpenTaskDto.TaskIdentity.TaskDefinitionId, _selectedDocuments.GetTaskItems());
                        }
                        else
                        {
                            var openTaskDto = _availableTasks.SelectedDocumentsTasks.First(i => i.TaskIdentity.TaskIdentifier is Application.DocumentOpenTaskIdentifier);
                            await StartTask(openTaskDto.TaskIdentity.TaskDefinitionId, _selectedDocuments.GetTaskItems());
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning($"{this}: Open failed");
                        Log.Error(e.ToString());
                    }
                    finally
                    {
                        OperationEnded();
                    }
                },
                _ => !IsBusy && CanOpen());

            CopyOut = new RelayCommand(
                async _ =>
                {
                    // Like Open, a missing task or a failed start is logged rather than escaping
                    // the async lambda.
                    try
                    {
                        // There is no OperationStarted call here because StartTask brackets the
                        // unit of work itself.
                        var taskDto = _availableTasks.SelectedDocumentsTasks.First(i => i.TaskIdentity.TaskIdentifier is Application.DocumentCopyOutTaskIdentifier);
                        await StartTask(taskDto.TaskIdentity.TaskDefinitionId, _selectedDocuments.GetTaskItems());
                    }
                    catch (Exception e)
                    {
                        Log.Warning($"{this}: CopyOut failed");
                        Log.Error(e.ToString());
                    }
                },
                _ => !IsBusy && CanCopyOut());

            Checkout = new RelayCommand(
                async _ =>
                {
                    try
                    {
                        var taskDto = _availableTasks.SelectedDocumentsTasks.First(i => i.TaskIdentity.TaskIdentifier is Application.DocumentCheckoutTaskIdentifier);
                        await StartTask(taskDto.TaskIdentity.TaskDefinitionId, _selectedDocuments.GetTaskItems());
                    }
                    catch (Exception e)
                    {
                        Log.Warning($"{this}: Checkout failed");
                        Log.Error(e.ToString());
                    }
                },
                _ => !IsBusy && CanCheckout());

            CheckIn = new RelayCommand(
                _ =>
                {
                    // Picks the first active check-in task owned by the current user that has at
                    // least one child matching a selected document, where a match needs equal
                    // InstanceId and ChildId equal to the row's Id. The task is paired with only
                    // its matching children.
                    var activeTask = _availableTasks.ActiveTasks.Where(i => i.Owner.UserId == _identity.UserId && i.TaskIdentity.TaskIdentifier is Application.DocumentCheckinTaskIdentifier && i.ChildTasks.Any(i2 => _selectedDocuments.Any(i3 => i2.InstanceId == i3.InstanceId && i2.ChildId == i3.Id))).Select(i => (i, i.ChildTasks.Where(i2 => _selectedDocuments.Any(i3 => i2.InstanceId == i3.InstanceId && i2.ChildId == i3.Id)).ToList())).FirstOrDefault();
                    // The task element is bound to user and the matching child list to childTask.
                    var (user, childTask) = activeTask;

                    // When nothing matched, FirstOrDefault yields a default tuple with both
                    // elements null, which is what this test catches.
                    if (user == null && childTask == null)
                    {
                        Log.Warning($"{this}: There is no checkin task");
                        return;
                    }

                    // Only children for selected documents are sent. For example, a task with
                    // children (1,5) and (1,7) and a selection holding document (1,5) sends just
                    // (1,5).
                    _ioc.ApplicationMessenger.Send(new ContinueActiveTaskMessage(activeTask.Item1, activeTask.Item2), _input.ViewId);
                },
                _ => !IsBusy && CanCheckin());

            ForceCheckIn = new RelayCommand(
                async _ =>
                {
                    OperationStarted();

                    try
                    {
                        // The selection is snapshotted so that a selection message arriving during
                        // an await cannot change the list being iterated. Documents are forced one
                        // at a time, in order. A failure ends the loop and leaves the lambda after
                        // OperationEnded, and the can-execute check tests only IsBusy.
                        foreach (var document in _selectedDocuments.ToList())
                        {
                            await _ioc.ForceCheckInUow(new Core.ForceCheckInUowInput(document.InstanceId, document.Id, _input.Connection, _input.CancellationToken)).Run();
                        }
                    }
                    finally
                    {
                        OperationEnded();
                    }
                },
                _ => !IsBusy);

            _ioc.ApplicationMessenger.Register<AvailableTasksChangedMessage>(this, _input.ViewId, true, n =>
            {
                _availableTasks = n.State;

                // Makes WPF re-run every command's can-execute, because the predicates read the
                // field that just changed.
                CommandManager.InvalidateRequerySuggested();
            });

            _ioc.ApplicationMessenger.Register<ExplorerControl.GridView.RowSelectionChangedMessage>(this, _input.ViewId, true, n =>
            {
                _selectedDocuments = n.RowItems.OfType<ExplorerControl.GridView.IDocumentRowItemViewModel>().ToList();

                CommandManager.InvalidateRequerySuggested();
            });

            _ioc.ApplicationMessenger.Register<ExplorerControl.GridView.RowNavigationMessage>(this, _input.ViewId, true, async n =>
            {
                // Navigating a row opens only that row, but the eligibility check still runs
                // against the whole current selection.
                if (n.RowItem is ExplorerControl.GridView.IDocumentRowItemViewModel row &&
                    CanOpen())
                {
                    OperationStarted();

                    try
                    {
                        if (_availableTasks.SelectedDocumentsTasks.Any(i => i.TaskIdentity.TaskIdentifier is Application.DocumentCheckoutAndOpenTaskIdentifier))
                        {
                            var checkoutAndOpenTaskDto = _availableTasks.SelectedDocumentsTasks.First(i => i.TaskIdentity.TaskIdentifier is Application.DocumentCheckoutAndOpenTaskIdentifier);

                            await StartTask(checkoutAndOpenTaskDto.TaskIdentity.TaskDefinitionId, new[] { row.GetTaskItem() });
                        }
                        else
                        {
                            var openTaskDto = _availableTasks.SelectedDocumentsTasks.First(i => i.TaskIdentity.TaskIdentifier is Application.DocumentOpenTaskIdentifier);

                            await StartTask(openTaskDto.TaskIdentity.TaskDefinitionId, new[] { row.GetTaskItem() });
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning($"{this}: Open failed");
                        Log.Error(e.ToString());
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }
            });
        }

        /// <inheritdoc/>
        public IRibbonGroupHeaderViewModel Header => new DocumentRibbonGroupHeaderViewModel();

        /// <inheritdoc/>
        public bool Enabled
        {
            get
            {
                return _enabled;
            }

            set
            {
                _enabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        /// <inheritdoc/>
        public ICommand Checkout { get; }

        /// <inheritdoc/>
        public ICommand CheckIn { get; }

        /// <inheritdoc/>
        public ICommand ForceCheckIn { get; }

        /// <inheritdoc/>
        public ICommand Open { get; }

        /// <inheritdoc/>
        public ICommand CopyOut { get; }

        private async Task StartTask(Guid taskDefinitionId, IList<TaskItem> taskItems)
        {
            // An empty id is rejected with ArgumentNullException, the same as a null list.
            if (taskDefinitionId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(taskDefinitionId));
            }

            if (taskItems is null)
            {
                throw new ArgumentNullException(nameof(taskItems));
            }

            OperationStarted();

            try
            {
                var createUserTaskResponse = await _ioc.StartUserTaskUow
                    .Invoke(new StartUserTaskUowInput(
                        taskDefinitionId,
                        taskItems,
                        _input.Connection,
                        _input.CancellationToken))
                    .Run();

                // Announces the created user task's id under this view's id.
                _ioc.ApplicationMessenger.Send(new StartNewUserTaskMessage(createUserTaskResponse.UserTask.UserTaskId), _input.ViewId);
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Wraps the item array as a list for the main overload.
        /// </summary>
        private async Task StartTask(Guid taskDefinitionId, params TaskItem[] taskItems)
        {
            await StartTask(taskDefinitionId, taskItems.ToList());
        }

        private bool CanOpen()
        {
            return _availableTasks?.CanOpen(_selectedDocuments.GetTaskItems(), _identity) ?? false;
        }

        private bool CanCheckin()
        {
            return _availableTasks?.CanCheckin(_selectedDocuments.GetTaskItems(), _identity) ?? false;
        }

        private bool CanCheckout()
        {
            // Unlike open and check-in, the check-out and copy-out eligibility checks take neither
            // the selection nor the identity.
            return _availableTasks?.CanCheckout() ?? false;
        }

        private bool CanCopyOut()
        {
            return _availableTasks?.CanCopyOut() ?? false;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases allocated resources.
        /// </summary>
        /// <param name="disposing">Called from <see cref="Dispose()"/> when true.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes the handlers registered for this instance, so the captured lambdas stop
                // receiving messages.
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }
    }
}
