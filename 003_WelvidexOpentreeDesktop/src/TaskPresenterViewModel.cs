/*
 * Shows one task type's group of running user tasks. It builds a child view model per user task,
 * keeps them in an observable list, and removes them when messenger notifications report
 * completion, cancellation or a removal demand. Every change to the list runs under an async
 * writer lock and inside a dispatcher call. Child initialisation is awaited while the lock is
 * still held, so creations and removals never interleave. When the last child goes, it asks the
 * owning tasks view, by view id, to remove this presenter. A pending start request is remembered,
 * so the matching child is expanded and selected whether it already exists or arrives later.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;
using Nito.AsyncEx;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    [IocType]
    public class TaskPresenterViewModel : AbstractViewModel, ITaskPresenterViewModel
    {
        private readonly ITaskPresenterViewModelAggregateService _ioc;
        private readonly TaskPresenterViewModelInput _input;
        private bool _isExpanded;
        private IUserTaskViewModel _selectedItem;
        /// <summary>
        /// Serialises Initialise, AddUserTask and RemoveUserTask; each takes the writer side, so
        /// only one of them works on UserTasks at a time.
        /// </summary>
        private readonly AsyncReaderWriterLock _userTasksLock = new AsyncReaderWriterLock();

        /// <summary>
        /// Last start request seen for this view; kept so CreateUserTaskVm can expand and select
        /// the child if that child is created after the request arrived.
        /// </summary>
        private StartNewUserTaskMessage _startNewUserTaskMessage;

        #region Modelling

        public TaskIdentityDto TaskIdentity => _input.TaskIdentity;

        public ITaskIdentifier TaskIdentifier => _input.TaskIdentity.TaskIdentifier;

        public string TaskName => _input.TaskIdentity.Name;

        #endregion

        #region Base

        public ITaskAugmentorViewModel Augmentor { get; private set; }

        #endregion

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        public IUserTaskViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public ObservableCollection<IUserTaskViewModel> UserTasks { get; } = new ObservableCollection<IUserTaskViewModel>();

        internal TaskPresenterViewModel(TaskPresenterViewModelInput input, ITaskPresenterViewModelAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            _ioc.ApplicationMessenger.Register<UserTaskCompletedNotification>(this, true, async n => await UserTaskCompleted(n));

            _ioc.ApplicationMessenger.Register<UserTaskCancelledNotification>(this, true, async n => await UserTaskCancelled(n));

            _ioc.ApplicationMessenger.Register<DemandUserTaskRemovalMessage>(this, true, async n => await DemandUserTaskRemoval(n));

            // Registered with the view id, so only start requests for this view reach it; if the
            // child is not built yet, the handler just stores the request and returns.
            _ioc.ApplicationMessenger.Register<StartNewUserTaskMessage>(this, _input.ViewId, true, n =>
            {
                _startNewUserTaskMessage = n;
                var newTask = UserTasks.FirstOrDefault(i => i.UserTaskId == n.UserTaskId);
                if (newTask == null)
                {
                    return;
                }

                IsExpanded = true;
                newTask.IsExpanded = true;
                SelectedItem = newTask;
            }, true);
        }

        public async Task Initialise()
        {
            OperationStarted();

            try
            {
                // The lock spans both the dispatcher call and the children's Initialise, so a
                // removal notification arriving meanwhile waits until every child is ready.
                using (await _userTasksLock.WriterLockAsync())
                {
                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        Log.Verbose($"{this}: Creating specific augmentor for '{_input.TaskIdentity.TaskIdentifier.GetType().Name}'");
                        // The augmentor is resolved by the type name of the task identifier, e.g.
                        // an identifier of class Foo gives key "Foo"; a null result means no keyed
                        // registration was found, so the basic augmentor is used instead.
                        var augmentor = _ioc.CreateTaskAugmentor(new TaskAugmentorViewModelInput(this), new IocKey(_input.TaskIdentity.TaskIdentifier.GetType().Name)).ResolvedType;
                        if (augmentor == null)
                        {
                            Log.Verbose($"{this}: Falling back to default augmentor");
                            augmentor = _ioc.CreateBasicTaskAugmentor(new TaskAugmentorViewModelInput(this));
                        }

                        Augmentor = augmentor;
                        // Clearing first makes a repeated Initialise rebuild the list rather than
                        // append duplicates.
                        UserTasks.Clear();
                        foreach (var userTask in _input.UserTasks)
                        {
                            CreateUserTaskVm(userTask);
                        }
                    }, DispatcherPriority.Normal, cancellationToken: _input.CancellationToken);

                    // Children are initialised concurrently, outside the dispatcher call but still
                    // under the lock.
                    await Task.WhenAll(UserTasks.Select(i => i.Initialise()));
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        private async Task UserTaskCompleted(UserTaskCompletedNotification notification)
        {
            if (notification == null) throw new ArgumentNullException(nameof(notification));

            await RemoveUserTask(notification.UserTask.UserTaskId);
        }

        private async Task UserTaskCancelled(UserTaskCancelledNotification notification)
        {
            if (notification == null) throw new ArgumentNullException(nameof(notification));

            await RemoveUserTask(notification.UserTaskId);
        }

        private async Task DemandUserTaskRemoval(DemandUserTaskRemovalMessage message)
        {
            if (message == null) throw new ArgumentNullException(nameof(message));

            await RemoveUserTask(message.UserTaskId);
        }

        private async Task RemoveUserTask(Guid userTaskId)
        {
            OperationStarted();

            try
            {
                using (await _userTasksLock.WriterLockAsync())
                {
                    // Looked up before the dispatcher call; an unknown id, such as a second
                    // notification for an already removed task, returns early, and the finally
                    // block still ends the operation.
                    var userTaskViewModel = UserTasks.FirstOrDefault(task => task.UserTaskId.Equals(userTaskId));
                    if (userTaskViewModel == null)
                        return;

                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        UserTasks.Remove(userTaskViewModel);
                        if (userTaskViewModel is IDisposable disposableUserTaskViewModel)
                        {
                            disposableUserTaskViewModel.Dispose();
                        }
                    }, DispatcherPriority.Normal, cancellationToken: _input.CancellationToken);

                    // Once the list is empty the presenter asks to be removed; the message is
                    // addressed to the view id, where TasksViewModel removes and disposes this
                    // presenter.
                    if(!UserTasks.Any())
                        _ioc.ApplicationMessenger.Send(new DemandTaskPresenterRemovalMessage(_input.TaskIdentity), _input.ViewId);
                    
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        public async Task AddUserTask(UserTaskDto userTask)
        {
            OperationStarted();

            try
            {
                using (await _userTasksLock.WriterLockAsync())
                {
                    // CreateUserTaskVm adds to UserTasks and may set the selection, so it runs
                    // inside the dispatcher call; the new child's Initialise is awaited afterwards
                    // under the same lock.
                    var newUserTask = await _dispatcherProvider.InvokeAsync(()
                        => CreateUserTaskVm(userTask), DispatcherPriority.Normal,
                        cancellationToken: _input.CancellationToken);

                    if (newUserTask != null)
                        await newUserTask.Initialise();
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Resolves a child keyed by the presenter's own task identifier type name, falling back to
        /// the basic user task view model, appends it, and applies a stored start request if the
        /// ids match. Both callers run it inside a dispatcher call.
        /// </summary>
        private IUserTaskViewModel CreateUserTaskVm(UserTaskDto userTask)
        {
            Log.Verbose($"{this}: Attempting to create a specific user task for {userTask.TaskIdentity.TaskIdentifier}");
            
            var vm = _ioc.CreateUserTaskViewModel(
                    new UserTaskViewModelInput(userTask, _input.ViewId, _input.Connection, _input.CancellationToken),
                    new IocKey(_input.TaskIdentity.TaskIdentifier.GetType().Name))
                .ResolvedType;

            if (vm == null)
            {
                Log.Verbose($"{this}: Falling back to basic user task");
                vm = _ioc.CreateBasicUserTaskViewModel(
                    new UserTaskViewModelInput(userTask, _input.ViewId, _input.Connection, _input.CancellationToken));
            }

            UserTasks.Add(vm);

            // Covers a start request that arrived before this child existed; the message handler
            // only acts on children already in the list.
            if (_startNewUserTaskMessage != null)
            {
                if (userTask.UserTaskId == _startNewUserTaskMessage.UserTaskId)
                {
                    IsExpanded = true;
                    vm.IsExpanded = true;
                    SelectedItem = vm;
                }
            }

            return vm;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unregistering first stops further notifications from touching the list while the
                // children are disposed.
                _ioc.ApplicationMessenger.Unregister(this);

                foreach (var userTask in UserTasks)
                {
                    if (userTask is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }
    }
}
