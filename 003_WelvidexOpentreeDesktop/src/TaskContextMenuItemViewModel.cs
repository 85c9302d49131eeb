/*
 * Builds one context-menu entry that starts a user task for the selected items. The constructor
 * picks how the task name is displayed and wires a command. When run, the command closes the menu,
 * starts the task with the selected items, connection and cancellation token, then sends the new
 * user task id to the owning view. OperationStarted and OperationEnded bracket each run.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;

    using Autofac.Extras.Bootstrap;

    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// The <see cref="ITaskContextMenuItemViewModel"/> implementation.
    /// </summary>
    [IocType]
    internal class TaskContextMenuItemViewModel : AbstractViewModel, ITaskContextMenuItemViewModel
    {
        private readonly ITaskContextMenuItemViewModelAggregateService _ioc;
        private readonly TaskContextMenuItemViewModelInput _input;
        private IViewModel _taskName;

        /// <inheritdoc />
        public ViableTaskDto ViableTask => _input.ViableTask;

        /// <inheritdoc />
        public IList<TaskItem> Items => _input.Items;

        /// <inheritdoc />
        public IViewModel TaskName
        {
            get => _taskName;
            set
            {
                _taskName = value;
                OnPropertyChanged(nameof(TaskName));
            }
        }

        /// <inheritdoc />
        public ICommand Command { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskContextMenuItemViewModel"/> class.
        /// </summary>
        /// <param name="ioc">The ioc.</param>
        /// <param name="input">the input.</param>
        public TaskContextMenuItemViewModel(ITaskContextMenuItemViewModelAggregateService ioc, TaskContextMenuItemViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // A name that is null, empty or only whitespace counts as missing, so the entry falls
            // back to showing the task identifier.
            if (!string.IsNullOrWhiteSpace(_input.ViableTask.TaskIdentity.Name))
            {
                TaskName = new ConfigurationTaskNameViewModel(_input.ViableTask.TaskIdentity.Name);
            }
            else
            {
                TaskName = new IdentifiedTaskNameViewModel(_input.ViableTask.TaskIdentity.TaskIdentifier);
            }

            Command = new RelayCommand(
                async o =>
                    {
                        OperationStarted();
                        try
                        {
                            // Closes the menu before the awaited work starts; the close action may
                            // be null, hence the null-conditional call.
                            _input.CloseContextMenu?.Invoke();

                            // The command parameter must be an ITaskContextMenuItemViewModel, or
                            // the cast throws; the task and items come from it rather than from
                            // _input.
                            var context = (ITaskContextMenuItemViewModel)o;
                            // ToList passes a copy of the selected items, not the list held by the
                            // input.
                            var response = await _ioc.StartUserTaskUow(
                                               new StartUserTaskUowInput(
                                                   context.ViableTask.TaskIdentity.TaskDefinitionId,
                                                   context.Items.ToList(),
                                                   _input.Connection,
                                                   _input.CancellationToken)).Run();

                            // The message is addressed by ViewId, so it goes to the view that
                            // opened the menu.
                            _ioc.ApplicationMessenger.Send(new StartNewUserTaskMessage(response.UserTask.UserTaskId), _input.ViewId);
                        }
                        finally
                        {
                            // Runs even when starting the task throws, pairing every
                            // OperationStarted call.
                            OperationEnded();
                        }
                    },
                _ => IsBusy == false);
        }
    }
}
