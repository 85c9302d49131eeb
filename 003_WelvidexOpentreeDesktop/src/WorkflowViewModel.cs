/*
 * Represents one workflow in the settings list and drives its expand, delete and manage actions.
 * ExpandCommand, given true, builds child stage and task view models from the workflow DTO through
 * the aggregate service. StageExpandCommand and TaskExpandCommand keep at most one of those two
 * sections open. DeleteCommand runs a delete unit of work and then broadcasts a
 * WorkflowDeletedNotification, which WorkflowsSettingsContentViewModel handles by dropping the
 * row. ManageCommand creates a manage view model on the dispatcher and sends it to the view named
 * by ViewId. Every command is disabled while IsBusy.
 */
using Welvidex.Opentree.Application;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [Autofac.Extras.Bootstrap.IocType]
    public class WorkflowViewModel : Common.AbstractViewModel, IWorkflowViewModel
    {
        private readonly IWorkflowViewModelAggregateService _ioc;
        private readonly WorkflowViewModelInput _input;
        private bool _isExpanded;
        /// <summary>
        /// IsTaskExpanded and IsStageExpanded are kept exclusive only by the two expand commands;
        /// assigning the properties directly does not enforce it.
        /// </summary>
        private bool _isTaskExpanded;
        private bool _isStageExpanded;
        private string _name;
        private bool _isTaskEmpty;
        private bool _isStageEmpty;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        public bool IsStageExpanded
        {
            get { return _isStageExpanded; }
            set
            {
                _isStageExpanded = value;
                OnPropertyChanged(nameof(IsStageExpanded));
            }
        }

        public bool IsTaskExpanded
        {
            get { return _isTaskExpanded; }
            set
            {
                _isTaskExpanded = value;
                OnPropertyChanged(nameof(IsTaskExpanded));
            }
        }

        public bool IsTaskEmpty
        {
            get
            {
                return _isTaskEmpty;
            }
            set
            {
                _isTaskEmpty = value;
                OnPropertyChanged(nameof(IsTaskEmpty));
            }
        }

        public bool IsStageEmpty
        {
            get
            {
                return _isStageEmpty;
            }
            set
            {
                _isStageEmpty = value;
                OnPropertyChanged(nameof(IsStageEmpty));
            }
        }

        public WorkflowDto Workflow => _input.Workflow;

        public long ContextId => _input.ContextId;

        public ICommand ExpandCommand { get; }
        public ICommand StageExpandCommand { get; }
        public ICommand TaskExpandCommand { get; }
        public ICommand DeleteCommand { get; }
        public ICommand ManageCommand { get; }

        /// <summary>
        /// Stays empty until ExpandCommand first runs with true; the same holds for Tasks.
        /// </summary>
        public IList<IWorkflowStageViewModel> Stages { get; } = new ObservableCollection<IWorkflowStageViewModel>();

        public IList<IWorkflowTaskViewModel> Tasks { get; } = new ObservableCollection<IWorkflowTaskViewModel>();

        internal WorkflowViewModel(IWorkflowViewModelAggregateService ioc, WorkflowViewModelInput input) : base()
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            Name = _input.Workflow.Name;

            ExpandCommand = new Common.RelayCommand(
                async (o) =>
                {
                    // The parameter must be a boxed bool, so null or any other type throws here.
                    // Passing false returns without clearing anything, so the child lists survive
                    // a collapse.
                    if (!(bool)o)
                        return;

                    OperationStarted();
                    try
                    {
                        // Both child collections are bound to the view, so they are rebuilt on the
                        // dispatcher thread.
                        await _dispatcherProvider.InvokeAsync(() =>
                        {
                            Stages.Clear();
                            foreach (WorkflowStageDto s in _input.Workflow.Stages)
                            {
                                // Every expand creates new child view models and drops the
                                // previous ones, including any state they held, such as a stage's
                                // edited task lists.
                                IWorkflowStageViewModel viewModel = _ioc.CreateWorkflowStageViewModel(new WorkflowStageViewModelInput(s, _input.Connection, _input.CancellationToken));
                                Stages.Add(viewModel);
                            }
                            IsStageEmpty = Stages.Count == 0;

                            Tasks.Clear();
                            foreach (TaskDefinitionDto t in _input.Workflow.Tasks)
                            {
                                IWorkflowTaskViewModel viewModel = _ioc.CreateWorkflowTaskViewModel(new WorkflowTaskViewModelInput(t, _input.Connection, _input.CancellationToken));
                                Tasks.Add(viewModel);
                            }
                            IsTaskEmpty = Tasks.Count == 0;
                        }, DispatcherPriority.Normal, _input.CancellationToken);
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }, o => !IsBusy);

            StageExpandCommand = new Common.RelayCommand(
                o =>
                {
                    // Opening the stage section closes the task section. For example, o = true
                    // gives IsStageExpanded true and IsTaskExpanded false, while o = false leaves
                    // both closed.
                    IsTaskExpanded = false;
                    IsStageExpanded = (bool)o;
                }, o => !IsBusy);

            TaskExpandCommand = new Common.RelayCommand(
                o =>
                {
                    IsTaskExpanded = (bool)o;
                    IsStageExpanded = false;
                }, o => !IsBusy);

            DeleteCommand = new Common.RelayCommand(
                async o =>
                {
                    OperationStarted();
                    try
                    {
                        // The notification is sent only after Run completes. If Run throws, the
                        // finally block still ends the busy state, but no message is sent and the
                        // row stays.
                        var response = await _ioc.DeleteWorkflowUow(new DeleteWorkflowUowInput(_input.ContextId, Workflow.Id, _input.Connection, _input.CancellationToken)).Run();
                        // The list view model matches this notification on ContextId and
                        // WorkflowId to find the row to remove.
                        var workflowDeletedNotification = new WorkflowDeletedNotification
                        {
                            ContextName = Name,
                            ContextId = ContextId,
                            WorkflowName = Workflow.Name,
                            WorkflowId = Workflow.Id,
                        };
                        _ioc.ApplicationMessenger.Send(workflowDeletedNotification);
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }, o => !IsBusy);

            ManageCommand = new Common.RelayCommand(
                async o =>
                {
                    OperationStarted();
                    try
                    {
                        // The manage view model is built on the dispatcher thread and receives
                        // this row view model, the connection and the token.
                        IManageWorkflowViewModel manage = await _dispatcherProvider.InvokeAsync(
                                () => _ioc.CreateManageWorkflowViewModel(new ManageWorkflowViewModelInput(this, _input.Connection, _input.CancellationToken)),
                                DispatcherPriority.Normal, _input.CancellationToken);
                        // The navigation message goes to the ViewId channel before NavigateTo is
                        // awaited, so the view can switch while the manage model loads.
                        _ioc.ApplicationMessenger.Send(new GotoSettingMessage(manage, _input.RootModel), _input.ViewId);

                        await manage.NavigateTo();
                    }
                    finally
                    {
                        OperationEnded();
                    }
                    
                }, o => !IsBusy);
        }

        /// <summary>
        /// NavigateTo and Refresh both finish at once without doing any work.
        /// </summary>
        public async Task NavigateTo()
        {
            await Task.CompletedTask;
        }

        public async Task Refresh()
        {
            await Task.CompletedTask;
        }
    }
}
