/*
 * Backs the screen that edits one workflow's name, stages and tasks. NavigateTo loads the workflow
 * through GetWorkflowUow and fills Tasks and Stages, and the commands then add or remove entries.
 * After each change, SetAvailableStage or SetAvailableTask rebuilds AvailableStages and
 * AvailableTasks as the catalog minus what the workflow already holds. The stage catalog comes
 * from GetStagesUow and the task catalog from a reflection scan, each cached in a private list on
 * first use. Every async command is bracketed by OperationStarted and OperationEnded, and every
 * command's can-execute returns !IsBusy.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Bundles the workflow being edited with the connection and token. The workflow model is held
    /// by reference, so name edits made in the view model land on the caller's object.
    /// </summary>
    public class ManageWorkflowViewModelInput
    {
        public  IWorkflowViewModel WorkflowModel { get; }
        public  IClusterModel Connection { get; }
        public  CancellationToken CancellationToken { get; }

        public ManageWorkflowViewModelInput(IWorkflowViewModel workflowModel, 
            IClusterModel connection, 
            CancellationToken cancellationToken)
        {
            WorkflowModel = workflowModel ?? throw new ArgumentNullException(nameof(workflowModel));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class ManageWorkflowViewModel : AbstractViewModel, IManageWorkflowViewModel
    {
        private readonly IManageWorkflowViewModelAggregateService _ioc;
        private readonly ManageWorkflowViewModelInput _input;

        /// <summary>
        /// Backing fields for the view flags. Each setter below raises PropertyChanged on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        private bool _hasNameFocus;
        private bool _isTaskEmpty;
        private bool _isStageEmpty;
        private bool _isStageExpanded;
        private bool _isStagePopupOpen;
        private bool _isTaskExpanded;
        private bool _isTaskPopupOpen;
        
        public bool HasNameFocus
        {
            get => _hasNameFocus;
            set
            {
                _hasNameFocus = value;
                OnPropertyChanged(nameof(HasNameFocus));
            }
        }
        
        public bool IsStageEmpty
        {
            get => _isStageEmpty;
            set
            {
                _isStageEmpty = value;
                OnPropertyChanged(nameof(IsStageEmpty));
            }
        }
        
        public bool IsStageExpanded
        {
            get => _isStageExpanded;
            set
            {
                _isStageExpanded = value;
                OnPropertyChanged(nameof(IsStageExpanded));
            }
        }
        public bool IsStagePopupOpen
        {
            get => _isStagePopupOpen;
            set
            {
                _isStagePopupOpen = value;
                OnPropertyChanged(nameof(IsStagePopupOpen));
            }
        }

        public bool IsTaskEmpty
        {
            get => _isTaskEmpty;
            set
            {
                _isTaskEmpty = value;
                OnPropertyChanged(nameof(IsTaskEmpty));
            }
        }

        public bool IsTaskExpanded
        {
            get => _isTaskExpanded;
            set
            {
                _isTaskExpanded = value;
                OnPropertyChanged(nameof(IsTaskExpanded));
            }
        }

        public bool IsTaskPopupOpen
        {
            get => _isTaskPopupOpen;
            set
            {
                _isTaskPopupOpen = value;
                OnPropertyChanged(nameof(IsTaskPopupOpen));
            }
        }

        /// <summary>
        /// Reads and writes the workflow model directly, so there is no local copy to keep in sync.
        /// A new name is visible through that model as soon as it is set.
        /// </summary>
        public string Name
        {
            get => _input.WorkflowModel.Name;
            set
            {
                _input.WorkflowModel.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
        
        public ICommand DeleteStageCommand { get; }
        
        public ICommand OpenAddStageCommand { get; }
        
        public ICommand StageExpandCommand { get; }
        
        public ICommand StageListChangedCommand { get; }
        
        public ICommand OpenAddTaskCommand { get; }

        public ICommand RemoveTaskCommand { get; }

        public ICommand TaskExpandCommand { get; }
        
        public ICommand TaskListChangedCommand { get; }
        
        
        /// <summary>
        /// Stages and Tasks hold what the workflow contains. AvailableStages and AvailableTasks
        /// hold what can still be added; they are cleared and refilled from the private caches
        /// rather than edited piecemeal.
        /// </summary>
        public IList<IWorkflowStageViewModel> Stages { get; } = new ObservableCollection<IWorkflowStageViewModel>();

        public IList<StageDto> AvailableStages { get; } = new ObservableCollection<StageDto>();

        public IList<TaskDefinitionDto> Tasks { get; } = new ObservableCollection<TaskDefinitionDto>();
        
        public IList<ITaskIdentifier> AvailableTasks { get; } = new ObservableCollection<ITaskIdentifier>();

        /// <summary>
        /// The full task catalog, built once by reflection in SetAvailableTask. It is never
        /// cleared, so later calls reuse the same identifier instances.
        /// </summary>
        private readonly List<ITaskIdentifier> _availableTasks = new List<ITaskIdentifier>();

        /// <summary>
        /// The full stage catalog from the server, loaded only while empty. If the server returns
        /// no stages, it stays empty and the next call asks the server again.
        /// </summary>
        private readonly List<StageDto> _availableStageDto = new List<StageDto>();
        
        public ManageWorkflowViewModel(IManageWorkflowViewModelAggregateService ioc, ManageWorkflowViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Every command below uses !IsBusy as its can-execute test, so while an operation is
            // in progress they all report that they cannot run.
            DeleteStageCommand = new RelayCommand(
                                              async o =>
                                              {
                                                  // A parameter that is not a stage view model is
                                                  // ignored before the model is marked busy, so
                                                  // nothing needs undoing.
                                                  if (!(o is  IWorkflowStageViewModel stage))
                                                  {
                                                      return;
                                                  }
                                              
                                                  OperationStarted();
                                                  try
                                                  {
                                                      // The stage is removed on the calling thread rather
                                                      // than through the dispatcher. SetAvailableStage
                                                      // then lists the removed stage as addable again.
                                                      Stages.Remove(stage);
                                                      await SetAvailableStage(null);
                                                      
                                                  }
                                                  finally
                                                  {
                                                      OperationEnded();
                                                  }
                                              },
                                              o => { return !IsBusy; });

            OpenAddStageCommand = new RelayCommand(
                                async o =>
                                {
                                    OperationStarted();
                                    try
                                    {
                                        // Once the catalog is loaded, the available list is
                                        // already current, because every stage add or remove
                                        // rebuilds it; only the first opening fetches. The finally
                                        // block still runs OperationEnded after this early return.
                                        if (_availableStageDto.Count > 0)
                                        {
                                            return;
                                        }
                                        await SetAvailableStage(null);
                                    }
                                    finally
                                    {
                                        OperationEnded();
                                    }
                                },
                                o => { return !IsBusy; });
            
            StageExpandCommand = new RelayCommand(
                                                     o =>
                                                     {
                                                         // The task panel is collapsed first and the stage
                                                         // panel is then set, so these two commands keep at
                                                         // most one panel expanded. The parameter must be a
                                                         // boxed bool, or the cast throws.
                                                         IsTaskExpanded = false;
                                                         IsStageExpanded = (bool) o;
                                                     },
                                                     o => { return !IsBusy; });
            
            StageListChangedCommand = new RelayCommand(
                                                       async o =>
                                                       {
                                                           // The popup is closed before the type check, so
                                                           // picking nothing still dismisses it.
                                                           IsStagePopupOpen = false;
                                                           
                                                           if (!(o is  StageDto stageDto))
                                                           {
                                                               return;
                                                           }

                                                           OperationStarted();
                                                           try
                                                           {
                                                               // Wraps the chosen catalog entry in a new stage DTO
                                                               // that carries its id, its name and an empty
                                                               // viable-task list. It then builds the stage view
                                                               // model through the injected factory.
                                                               var newStageModel =  _ioc.CreateWorkflowStageViewModel.Invoke(new WorkflowStageViewModelInput(new WorkflowStageDto()
                                                           {
                                                               StageId = stageDto.Id,
                                                               StageName = stageDto.Name,
                                                               ViableTasks = new List<ViableTaskDto>()
                                                           }, _input.Connection, _input.CancellationToken));

                                                               // Adds the new stage, and because its StageId now
                                                               // matches, drops it from AvailableStages. For
                                                               // example, with catalog A, B and C, B already
                                                               // present and A picked, only C stays available.
                                                               await SetAvailableStage(newStageModel);
                                                           }
                                                           finally
                                                           {
                                                               OperationEnded();
                                                           }
                                                       },
                                                       o => { return !IsBusy; });
            
            OpenAddTaskCommand = new RelayCommand(
                                                     async o =>
                                                     {
                                                         OperationStarted();
                                                         try
                                                         {
                                                             // The same lazy pattern as for stages: the
                                                             // reflection scan runs on the first opening only,
                                                             // and later openings find the list already current.
                                                             if (_availableTasks.Count > 0)
                                                             {
                                                                 return;
                                                             }
                                                             await SetAvailableTask(null);
                                                         }
                                                         finally
                                                         {
                                                             OperationEnded();
                                                         }
                                                     },
                                                     o => { return !IsBusy; });

            RemoveTaskCommand = new RelayCommand(
                                                     async o =>
                                                     {
                                                         if (!(o is  TaskDefinitionDto task))
                                                         {
                                                             return;
                                                         }
                                              
                                                         OperationStarted();
                                                         try
                                                         {
                                                             // Removal is marshalled onto the dispatcher, like
                                                             // the other edits to Tasks. SetAvailableTask then
                                                             // returns the task's identifier type to
                                                             // AvailableTasks and pushes the shorter list to
                                                             // every stage.
                                                             await _dispatcherProvider.InvokeAsync(() => {Tasks.Remove(task);}, DispatcherPriority.Normal, _input.CancellationToken);
                                                             await SetAvailableTask(null);
                                                         }
                                                         finally
                                                         {
                                                             OperationEnded();
                                                         }
                                                     },
                                                     o => { return !IsBusy; });
            
            TaskExpandCommand = new RelayCommand(
                                                 o =>
                                                 {
                                                     // Mirrors StageExpandCommand: it sets the task panel
                                                     // and then collapses the stage panel. The parameter
                                                     // must be a boxed bool.
                                                     IsTaskExpanded =  (bool) o;
                                                     IsStageExpanded = false;
                                                 },
                                                 o => { return !IsBusy; });
            
            
            TaskListChangedCommand = new RelayCommand(
                                                       async o =>
                                                       {
                                                           IsTaskPopupOpen = false;
                                                           
                                                           if (!(o is  ITaskIdentifier taskDto))
                                                           {
                                                               return;
                                                           }

                                                           OperationStarted();
                                                           try
                                                           {
                                                               // Wraps the picked identifier in a new task
                                                               // definition. SetAvailableTask appends it to Tasks
                                                               // before filtering, so that identifier's type leaves
                                                               // AvailableTasks.
                                                               await SetAvailableTask(new TaskDefinitionDto
                                                          {
                                                              TaskIdentifier = taskDto
                                                          });
                                                           }
                                                           finally
                                                           {
                                                               OperationEnded();
                                                           }
                                                       },
                                                       o => { return !IsBusy; });
        }

        /// <summary>
        /// Loads the workflow from the server and replaces both lists. A failed or cancelled
        /// request propagates to the caller after OperationEnded runs in the finally block.
        /// </summary>
        public async Task NavigateTo()
        {
            OperationStarted();
            try
            {
                // The workflow id is read from the shared workflow model, so that model must
                // already hold a workflow. GetWorkflowUowInput rejects an empty id.
                var response = await _ioc.GetWorkflowUow(new GetWorkflowUowInput(_input.WorkflowModel.ContextId, _input.WorkflowModel.Workflow.Id, _input.Connection, _input.CancellationToken)).Run();

                await _dispatcherProvider.InvokeAsync(() =>
                                                      {
                                                          // Clearing first makes NavigateTo repeatable: a
                                                          // second visit rebuilds the lists from the fresh
                                                          // response instead of appending duplicates.
                                                          Tasks.Clear();

                                                          foreach (var taskDto in response.Workflow.Tasks)
                                                          {
                                                              Tasks.Add(taskDto);
                                                          }

                                                          IsTaskEmpty = Tasks.Count == 0;

                                                          Stages.Clear();
                                                          foreach (var workflowStage in response.Workflow.Stages)
                                                          {
                                                              // Each loaded stage gets the add button and the
                                                              // workflow's current tasks. Tasks are filled before
                                                              // Stages so that the stages receive the full list.
                                                              var newStageModel =  _ioc.CreateWorkflowStageViewModel.Invoke(new WorkflowStageViewModelInput(workflowStage, _input.Connection, _input.CancellationToken));
                                                              
                                                              newStageModel.IsShowAddButton = true;
                                                              newStageModel.AddAvailableTasks(Tasks);

                                                              Stages.Add(newStageModel);
                                                          }
                                                          
                                                          // IsTaskEmpty and IsStageEmpty are set from the
                                                          // counts after each fill, here and in both Set
                                                          // methods.
                                                          IsStageEmpty = Stages.Count == 0;
                                                      }, DispatcherPriority.Normal, _input.CancellationToken);

                // Available lists are refreshed only if their catalog was loaded on an earlier
                // visit; otherwise they stay empty until an add popup is opened.
                if (_availableStageDto.Count > 0)
                {
                    await SetAvailableStage(null);
                }

                if (_availableTasks.Count > 0)
                {
                    await SetAvailableTask(null);
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Completes immediately without reloading anything; NavigateTo is the method that fetches
        /// data.
        /// </summary>
        public async Task Refresh()
        {
            await Task.CompletedTask;
        }
        
        /// <summary>
        /// Rebuilds AvailableTasks on the dispatcher, appending newTask to Tasks first when one is
        /// given. It then hands Tasks to every stage and raises change notifications for both
        /// lists. Pass null to only recompute the available list.
        /// </summary>
        private async Task SetAvailableTask(TaskDefinitionDto newTask)
        {
            await _dispatcherProvider.InvokeAsync(() =>
                                                  {
                                                      if (_availableTasks.Count == 0)
                                                      {
                                                          // Picks the first loaded assembly that defines any
                                                          // type implementing ITaskIdentifier, then takes
                                                          // every such type from that assembly alone. Types in
                                                          // other assemblies are not scanned.
                                                          var taskAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(asm => asm.DefinedTypes.Any(type => type.ImplementedInterfaces.Any(inter => inter == typeof(ITaskIdentifier))));

                                                          var taskTypes = taskAssembly.DefinedTypes.Where(type => type.ImplementedInterfaces.Any(inter => inter == typeof(ITaskIdentifier)));

                                                          foreach (var taskType in taskTypes)
                                                          {
                                                              // Each type is created through its parameterless
                                                              // constructor; a type without one makes
                                                              // Activator.CreateInstance throw.
                                                              var task = Activator.CreateInstance(taskType);
                                                              _availableTasks.Add((ITaskIdentifier) task);
                                                          }
                                                      }

                                                      // The list is cleared and refilled rather than
                                                      // diffed, so its order follows the catalog order,
                                                      // not the order of removals.
                                                      AvailableTasks.Clear();

                                                      if (newTask != null)
                                                      {
                                                          Tasks.Add(newTask);
                                                      }

                                                      foreach (var id in _availableTasks)
                                                      {
                                                          // Matching uses the short type name, not the
                                                          // instance. If Tasks holds an identifier whose type
                                                          // is named X, the catalog's X instance is left out.
                                                          if (!Tasks.Any(m => m.TaskIdentifier.GetType().Name.Equals(id.GetType().Name)) )
                                                          {
                                                              AvailableTasks.Add(id);
                                                          }
                                                      }

                                                      // Recomputed here because Tasks may have just grown
                                                      // by newTask. Removals happen before this method is
                                                      // called, so the count is current.
                                                      IsTaskEmpty = Tasks.Count == 0;
                                                  }, DispatcherPriority.Normal, _input.CancellationToken);


            // Runs after the dispatcher call, so each stage receives the updated Tasks, including
            // any task just added or removed.
            foreach (var stage in Stages)
            {
                await stage.AddAvailableTasks(Tasks);
            }
            
            OnPropertyChanged(nameof(Tasks));
            OnPropertyChanged(nameof(AvailableTasks));
        }

        /// <summary>
        /// Loads the stage catalog on first use. Then, on the dispatcher, it clears AvailableStages
        /// and adds newStageModel if one is given. It relists every catalog stage whose Id matches
        /// no StageId in Stages. Passing null only recomputes.
        /// </summary>
        private async Task SetAvailableStage(IWorkflowStageViewModel newStageModel)
        {
            if (_availableStageDto.Count == 0)
            {
                // The server call happens before the dispatcher block touches any list, so a
                // failure here leaves both lists as they were.
                var request = await _ioc.GetStagesUow(new GetStagesUowInput(_input.WorkflowModel.ContextId, _input.Connection, _input.CancellationToken)).Run();

                foreach (var stage in request.Stages)
                {
                    _availableStageDto.Add(stage);
                }

            }
            await _dispatcherProvider.InvokeAsync(() =>
                                                  {
                                                      AvailableStages.Clear();

                                                      if (newStageModel != null)
                                                      {
                                
                                                          Stages.Add(newStageModel);
                                                          newStageModel.IsShowAddButton = true;
                                                          // The new stage gets the add button and the current
                                                          // Tasks, just as loaded stages do in NavigateTo.
                                                          newStageModel.AddAvailableTasks(Tasks);
                                                      }

                                                      foreach (var stageDto in _availableStageDto)
                                                      {
                                                          // A catalog entry is offered only when no stage in
                                                          // the workflow carries its Id as StageId.
                                                          if (!Stages.Any(m => m.StageDto.StageId == stageDto.Id))
                                                          {
                                                              AvailableStages.Add(stageDto);
                                                          }
                                                      }
                                                      IsStageEmpty = Stages.Count == 0;
                                                  }, DispatcherPriority.Normal, _input.CancellationToken);
            
            // Notifications for the collection properties themselves are raised after the
            // dispatcher call returns, in addition to the collections' own change events.
            OnPropertyChanged(nameof(Stages));
            OnPropertyChanged(nameof(AvailableStages));
        }
    }
}
