/*
 * Keeps the side panel's list of task presenters for one view, with one presenter per task
 * identity, each holding that identity's user tasks. Initialise loads the active tasks once. After
 * that, created and transferred notifications either add a user task to the presenter for its
 * identity or create a new presenter. A removal message sent by an emptied presenter takes that
 * presenter out and disposes it. Every change to the list runs under one async writer lock and
 * inside a dispatcher call, and new presenters are initialised before the lock is released.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;
using Nito.AsyncEx;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Construction inputs for TasksViewModel; an empty view id or a null connection is rejected,
    /// and the token is passed on to every presenter and user task.
    /// </summary>
    public class TasksViewModelInput
    {
        public Guid ViewId { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public TasksViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty) throw new ArgumentNullException(nameof(viewId));

            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class TasksViewModel : AbstractViewModel, ITasksViewModel
    {
        private readonly ITasksViewModelAggregateService _ioc;
        private readonly TasksViewModelInput _input;

        public SidePanelOwnership Ownership => SidePanelOwnership.Application;

        public ISidePanelIdentifier PanelIdentifier => new TaskSidePanelIdentifier();

        /// <summary>
        /// The writer side is taken by Initialise and by every handler, so only one of them changes
        /// TaskPresenters at a time; this keeps at most one presenter per task identity, which the
        /// SingleOrDefault lookups rely on.
        /// </summary>
        private readonly AsyncReaderWriterLock _taskPresentersLock = new AsyncReaderWriterLock();

        public ObservableCollection<ITaskPresenterViewModel> TaskPresenters { get; } =
            new ObservableCollection<ITaskPresenterViewModel>();

        public TasksViewModel(ITasksViewModelAggregateService ioc, TasksViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            _ioc.ApplicationMessenger.Register<UserTaskCreatedNotification>(this, true, async n => await UserTaskCreated(n));

            _ioc.ApplicationMessenger.Register<UserTaskTransferredNotification>(this, true,
                async n => await UserTaskTransferred(n));

            // Only the removal message is filtered by view id, so presenters of other views cannot
            // remove presenters here.
            _ioc.ApplicationMessenger.Register<DemandTaskPresenterRemovalMessage>(this, _input.ViewId, true,
                async m => await DemandTaskPresenterRemovalMessageHandler(m));
        }

        public async Task Initialise()
        {
            OperationStarted();

            try
            {
                try
                {
                    Log.Debug($"{this}: Initialising tasks");

                    using (await _taskPresentersLock.WriterLockAsync())
                    {
                        // The task list is fetched before the dispatcher call, so only the list
                        // rebuild runs on the dispatcher.
                        var availableTasks = await _ioc.ViewManager.GetAvailableTaskManager(_input.ViewId)
                            .GetTasks(_input.CancellationToken);

                        var taskVmsToInitialise =
                            await _dispatcherProvider.InvokeAsync(() =>
                            {
                                TaskPresenters.Clear();

                                // Duplicates by user task id are dropped, keeping the first, and
                                // the remaining tasks are grouped by identity equality. Example:
                                // tasks (id1,X), (id1,X), (id2,X), (id3,Y) become (id1,X),
                                // (id2,X), (id3,Y) and give two presenters, X with two user tasks
                                // and Y with one.
                                var createdVms = availableTasks.ActiveTasks
                                    .DistinctBy(i => i.UserTaskId)
                                    .GroupBy(task => task.TaskIdentity)
                                    .Select(taskGroup => _ioc.CreateTaskPresenterViewModel(
                                        new TaskPresenterViewModelInput(taskGroup.Key, taskGroup.ToList(), _input.ViewId,
                                            _input.Connection, _input.CancellationToken))).ToList();

                                foreach (var taskPresenterVm in createdVms)
                                {
                                    TaskPresenters.Add(taskPresenterVm);
                                }

                                return createdVms;
                            }, DispatcherPriority.Normal, cancellationToken: _input.CancellationToken);

                        // Presenters initialise concurrently, and each builds its own user task
                        // children.
                        await Task.WhenAll(taskVmsToInitialise.Select(presenter => presenter.Initialise()));
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including a cancellation exception, is logged and swallowed,
                    // so Initialise completes normally and the outer finally still ends the
                    // operation.
                    Log.Warning($"{this}: An error occurred whilst initialising task presenters");
                    Log.Error(ex.ToString());
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        private async Task DemandTaskPresenterRemovalMessageHandler(DemandTaskPresenterRemovalMessage notification)
        {
            if (notification == null) throw new ArgumentNullException(nameof(notification));

            OperationStarted();

            try
            {
                using (await _taskPresentersLock.WriterLockAsync())
                {
                    // Matched by task identity equality; if no presenter matches, for instance
                    // because it was already removed, nothing happens.
                    var vm = TaskPresenters.FirstOrDefault(a => a.TaskIdentity.Equals(notification.TaskIdentity));
                    if (vm == null)
                        return;

                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        // Removed from the list before disposal, so the view stops showing it
                        // first; for TaskPresenterViewModel, disposal unregisters its handlers and
                        // disposes its user tasks.
                        TaskPresenters.Remove(vm);
                        if (vm is IDisposable disposable)
                        {
                            disposable.Dispose();
                        }
                    }, DispatcherPriority.Normal, cancellationToken: _input.CancellationToken);
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        private async Task UserTaskCreated(UserTaskCreatedNotification notification)
        {
            if (notification == null) throw new ArgumentNullException(nameof(notification));

            OperationStarted();

            try
            {
                using (await _taskPresentersLock.WriterLockAsync())
                {
                    //Does a TaskPresenterViewModel exist already ?
                    var taskPresenterViewModel = TaskPresenters.SingleOrDefault(taskPresenter =>
                        taskPresenter.TaskIdentity.Equals(notification.UserTask.TaskIdentity));
                    // No presenter exists for this identity yet, so one is created seeded with
                    // just this user task; its Initialise creates the user task child, so
                    // AddUserTask is not needed.
                    if (taskPresenterViewModel == null)
                    {
                        var createdVm = await _dispatcherProvider.InvokeAsync(() =>
                        {
                            var newVm = _ioc.CreateTaskPresenterViewModel(
                                new TaskPresenterViewModelInput(notification.UserTask.TaskIdentity,
                                    new[] {notification.UserTask}.ToList(),
                                    _input.ViewId, _input.Connection, _input.CancellationToken));

                            TaskPresenters.Add(newVm);

                            return newVm;
                        }, DispatcherPriority.Normal, cancellationToken: _input.CancellationToken);

                        // Initialised after the dispatcher call but before the lock is released,
                        // so a following notification for the same identity finds a ready
                        // presenter.
                        await createdVm.Initialise();
                    }
                    else
                    {
                        await taskPresenterViewModel.AddUserTask(notification.UserTask);
                    }

                    // Auto-expands only when the panel holds exactly one user task overall.
                    // Example: the first task created gives counts 1 and 1 and is expanded; a
                    // second task of the same identity makes the inner count 2, and a task of a
                    // different identity makes the outer count 2, so neither case expands
                    // anything.
                    if (TaskPresenters.Count == 1 && TaskPresenters.First().UserTasks.Count == 1)
                        TaskPresenters.First().UserTasks.First().IsExpanded = true;
                    
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Treats the destination user task like a newly created one: it joins its identity's
        /// presenter or gets a new one, and then the single-task auto-expand applies. The source
        /// task is not handled here.
        /// </summary>
        private async Task UserTaskTransferred(UserTaskTransferredNotification notification)
        {
            if (notification == null) throw new ArgumentNullException(nameof(notification));

            OperationStarted();

            try
            {
                using (await _taskPresentersLock.WriterLockAsync())
                {
                    //Does a TaskPresenterViewModel exist already ?
                    var taskPresenterViewModel = TaskPresenters.SingleOrDefault(taskPresenter =>
                        taskPresenter.TaskIdentity.Equals(notification.ToUserTask.TaskIdentity));
                    if (taskPresenterViewModel == null)
                    {
                        var createdVm = await _dispatcherProvider.InvokeAsync(() =>
                        {
                            var newVm = _ioc.CreateTaskPresenterViewModel(
                                new TaskPresenterViewModelInput(notification.ToUserTask.TaskIdentity,
                                    new[] {notification.ToUserTask}.ToList(),
                                    _input.ViewId, _input.Connection, _input.CancellationToken));
                        

                            TaskPresenters.Add(newVm);

                            return newVm;
                        }, DispatcherPriority.Normal, cancellationToken: _input.CancellationToken);

                        await createdVm.Initialise();
                    }
                    else
                    {
                        await taskPresenterViewModel.AddUserTask(notification.ToUserTask);
                    }

                    if (TaskPresenters.Count == 1 && TaskPresenters.First().UserTasks.Count == 1)
                        TaskPresenters.First().UserTasks.First().IsExpanded = true;
                    
                }
            }
            finally
            {
                OperationEnded();
            }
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
                // Unregistering first stops handlers from changing the list while presenters are
                // disposed.
                _ioc.ApplicationMessenger.Unregister(this);

                foreach (var presenter in TaskPresenters)
                {
                    if (presenter is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }
    }
}
