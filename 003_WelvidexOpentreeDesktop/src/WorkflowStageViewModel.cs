/*
 * Backs one stage of a workflow: it shows the stage's chosen tasks in ViableTasks and offers the
 * other task definitions in AvailableTasks. ExpandCommand copies the stage DTO's tasks into
 * ViableTasks. AddAvailableTasks stores the full catalogue of definitions, and SetAvailableTask
 * rebuilds AvailableTasks as that catalogue minus every entry whose identifier type already
 * appears in ViableTasks. Both the add and the remove command end in SetAvailableTask, so the two
 * lists stay complementary. AddAvailableTasks must run before either command, because
 * SetAvailableTask enumerates the stored catalogue. Every command is disabled while IsBusy and
 * brackets its work with OperationStarted and OperationEnded.
 */
using Welvidex.Opentree.Application;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [Autofac.Extras.Bootstrap.IocType]
    internal class WorkflowStageViewModel : Common.AbstractViewModel, IWorkflowStageViewModel
    {
        private readonly IWorkflowStageViewModelAggregateService _ioc;
        private readonly WorkflowStageViewModelInput _input;

        /// <summary>
        /// The catalogue last passed to AddAvailableTasks, kept as given and enumerated again on
        /// every rebuild; it is null until that call.
        /// </summary>
        private IEnumerable<TaskDefinitionDto> _availableTasks;
        private bool _isExpanded;
        private bool _isEmpty;
        private bool _isShowAddButton;
        private bool _isStagePopupOpen;
        private string _name;

        /// <summary>
        /// Becomes true when ViableTasks has no items; it is recomputed after each expand and each
        /// rebuild. Like the other setters here, it raises PropertyChanged on every assignment,
        /// even when the value is unchanged.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return _isEmpty;
            }
            set
            {
                _isEmpty = value;
                OnPropertyChanged(nameof(IsEmpty));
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
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        public bool IsShowAddButton
        {
            get
            {
                return _isShowAddButton;
            }
            set
            {
                _isShowAddButton = value;
                OnPropertyChanged(nameof(IsShowAddButton));
            }
        }

        public bool IsStagePopupOpen
        {
            get
            {
                return _isStagePopupOpen;
            }
            set
            {
                _isStagePopupOpen = value;
                OnPropertyChanged(nameof(IsStagePopupOpen));
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public WorkflowStageDto StageDto => _input.StageDto;

        public ICommand ExpandCommand { get; }
        public ICommand OpenAddStageCommand { get; }
        public ICommand TaskListChangedCommand { get; }
        public ICommand RemoveStageCommand { get; }
        /// <summary>
        /// Holds the catalogue entries not yet in ViableTasks; SetAvailableTask clears and refills
        /// it rather than patching it.
        /// </summary>
        public IList<TaskDefinitionDto> AvailableTasks { get; } = new ObservableCollection<TaskDefinitionDto>();

        public IList<ViableTaskDto> ViableTasks { get; } = new ObservableCollection<ViableTaskDto>();

        internal WorkflowStageViewModel(IWorkflowStageViewModelAggregateService ioc, WorkflowStageViewModelInput input) : base()
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Name is copied once; later changes to Name do not write back to StageDto.StageName.
            Name = _input.StageDto.StageName;

            // Each run replaces ViableTasks with StageDto.ViableTasks. The add and remove commands
            // change only the observable list, never the DTO, so their changes are replaced by the
            // DTO's list on the next expand.
            ExpandCommand = new Common.RelayCommand(
                async (o) =>
                {
                    OperationStarted();
                    try
                    {
                        // The observable collection is bound to the view, so it is changed on the
                        // dispatcher thread, under the input's cancellation token.
                        await _dispatcherProvider.InvokeAsync(() =>
                        {
                            ViableTasks.Clear();
                            foreach (ViableTaskDto y in _input.StageDto.ViableTasks)
                            {
                                ViableTasks.Add(y);
                            }
                            IsEmpty = ViableTasks.Count == 0;
                        }, DispatcherPriority.Normal, _input.CancellationToken);
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }, o => !IsBusy);

            // Only re-raises the AvailableTasks change so the popup's binding reads the list
            // again; it does not rebuild the list.
            OpenAddStageCommand = new Common.RelayCommand(
                o =>
                {
                    OnPropertyChanged(nameof(AvailableTasks));
                }, o => !IsBusy);

            TaskListChangedCommand = new Common.RelayCommand(
                async o =>
                {
                    // The popup closes first, even when the parameter is not a TaskDefinitionDto
                    // and the command does nothing else.
                    IsStagePopupOpen = false;
                    if (!(o is TaskDefinitionDto map))
                        return;
                    OperationStarted();
                    try
                    {

                        // The chosen definition becomes a new ViableTaskDto with an empty name,
                        // carrying the definition's id and identifier. SetAvailableTask appends it
                        // and then filters the definition out of AvailableTasks.
                        await SetAvailableTask(new ViableTaskDto
                        {
                            TaskIdentity = new TaskIdentityDto
                            {
                                Name = string.Empty,
                                TaskDefinitionId = map.TaskDefinitionId,
                                TaskIdentifier = map.TaskIdentifier,
                            }
                        });
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }, o => !IsBusy);

            RemoveStageCommand = new Common.RelayCommand(
                async o =>
                {
                    if (!(o is ViableTaskDto viableTaskViewModel))
                        return;
                    OperationStarted();
                    try
                    {
                        // The removed task is not returned to the list directly; the rebuild below
                        // adds its definition back to AvailableTasks because no viable task still
                        // matches it.
                        ViableTasks.Remove(viableTaskViewModel);
                        await SetAvailableTask(null);

                    }
                    finally
                    {
                        OperationEnded();
                    }
                }, o => !IsBusy);
        }

        /// <summary>
        /// Appends newTask to ViableTasks when it is not null, then rebuilds AvailableTasks from
        /// the catalogue. Tasks match by the simple runtime type name of their TaskIdentifier. For
        /// example, with identifier types TypeA, TypeB and TypeC in the catalogue, and one viable
        /// task whose identifier is a TypeB, AvailableTasks becomes the TypeA and TypeC entries.
        /// Two definitions whose identifiers share a type name therefore count as the same task.
        /// </summary>
        private async Task SetAvailableTask(ViableTaskDto newTask)
        {
            await _dispatcherProvider.InvokeAsync(() =>
            {
                AvailableTasks.Clear();
                if (newTask != null)
                {
                    ViableTasks.Add(newTask);
                }
                foreach (var task in _availableTasks)
                {
                    if (!ViableTasks.Any(m => m.TaskIdentity.TaskIdentifier.GetType().Name.Equals(task.TaskIdentifier.GetType().Name)))
                    {
                        AvailableTasks.Add(task);
                    }
                }
                IsEmpty = ViableTasks.Count == 0;
            }, DispatcherPriority.Normal, _input.CancellationToken);
            // These notifications are raised after the dispatcher work finishes, for bindings to
            // the list properties themselves rather than to their contents.
            OnPropertyChanged(nameof(ViableTasks));
            OnPropertyChanged(nameof(AvailableTasks));
        }

        public async Task AddAvailableTasks(IEnumerable<TaskDefinitionDto> viableTaskDtos)
        {
            // The sequence is stored by reference, so a lazy query here is evaluated again on
            // every later rebuild.
            _availableTasks = viableTaskDtos;
            await SetAvailableTask(null);
        }
    }
}
