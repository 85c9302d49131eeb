/*
 * Drives a step that edits which teams may access a single folder task item. Initialise runs the
 * Get unit of work and fills three observable lists through the dispatcher: inherited teams, each
 * flagged blocked when its Id appears in the response's blocked list, then available teams and
 * allowed teams. Block and Unblock patch one inherited team and then flip its IsBlocked flag.
 * AddTeam and RemoveTeam patch and then move a team between the available and allowed lists, and
 * Next posts the finished action. Every server call targets Items.First() with the connection and
 * cancellation token from the input; Block and Unblock mark only the team item busy, while the
 * other commands and Initialise mark the whole view model busy.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Serilog;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "ManageFolderSecurityActionIdentifier")]
    internal class ManageFolderSecurityActionViewModel : AbstractViewModel, IManageFolderSecurityActionViewModel
    {
        /// <summary>
        /// Builds the Get, Patch and Post units of work from an input object; each command creates
        /// one and runs it at once.
        /// </summary>
        private readonly IManageFolderSecurityActionViewModelAggregateService _ioc;
        /// <summary>
        /// Holds the task items, connection and cancellation token used by every server call; the
        /// constructor throws on null.
        /// </summary>
        private readonly ActionViewModelInput _input;
        private bool _isAddTeamOpen;

        public bool AllowAutoselect => true;
        /// <summary>
        /// Single item only: every call below uses Items.First(), which throws
        /// InvalidOperationException when Items is empty.
        /// </summary>
        public bool SupportsMultiple => false;
        public ActionInformation ActionInformation => this._input.ActionInformation;

        public System.Collections.Generic.IList<ActionTaskItem> Items => this._input.Items;
        public bool IsFinalAction => true;

        public ObservableCollection<IInheritedTeamViewModel> InheritedTeams { get; } = new ObservableCollection<IInheritedTeamViewModel>();
        public ObservableCollection<AllowedTeamViewModel> AllowedTeams { get; } = new ObservableCollection<AllowedTeamViewModel>();
        public ObservableCollection<AvailableTeamViewModel> AvailableTeams { get; } = new ObservableCollection<AvailableTeamViewModel>();

        /// <summary>
        /// Open state of the add-team picker; the setter raises PropertyChanged on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public bool IsAddTeamOpen
        {
            get => _isAddTeamOpen;
            set
            {
                _isAddTeamOpen = value;
                OnPropertyChanged(nameof(IsAddTeamOpen));
            }
        }

        public ICommand Block { get; }
        public ICommand Unblock { get; }
        
        public ICommand AddTeam { get; }
        public ICommand RemoveTeam { get; }
        
        public ICommand Back { get; }
        public ICommand Next { get; }
        
        public ManageFolderSecurityActionViewModel(IManageFolderSecurityActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // CanExecute accepts only an IInheritedTeamViewModel that is not busy, and it checks
            // that item's own IsBusy rather than the view model's, so different teams can be
            // blocked at the same time.
            Block = new RelayCommand(async o =>
            {
                var itemVm = (IInheritedTeamViewModel)o;
                var teamId = itemVm.Id;

                itemVm.OperationStarted();
                try
                {
                    // IsBlocked changes only after the patch completes, so a failed call leaves
                    // the flag as it was; the exception is logged and rethrown, and finally clears
                    // the item's busy state either way.
                    await _ioc.ManageFolderSecurityActionPatchUow(new ManageFolderSecurityActionPatchUowInput(Items.First(), teamId, ManageFolderSecurityActionOperation.Block, _input.Connection, _input.CancellationToken)).Run();

                    itemVm.IsBlocked = true;
                }
                catch (Exception e)
                {
                    Log.Warning($"{this}: Block Failed");
                    Log.Error(e.ToString());
                    throw;
                }
                finally
                {
                    itemVm.OperationEnded();
                }
            }, o => o is IInheritedTeamViewModel teamVm && !teamVm.IsBusy);

            // Mirror of Block with the Unblock operation; IsBlocked becomes false only after the
            // patch succeeds.
            Unblock = new RelayCommand(async o =>
            {
                var itemVm = (IInheritedTeamViewModel)o;
                var teamId = itemVm.Id;
                
                itemVm.OperationStarted();
                try
                {
                    await _ioc.ManageFolderSecurityActionPatchUow(new ManageFolderSecurityActionPatchUowInput(Items.First(), teamId, ManageFolderSecurityActionOperation.Unblock, _input.Connection, _input.CancellationToken)).Run();

                    itemVm.IsBlocked = false;
                }
                catch (Exception e)
                {
                    Log.Warning($"{this}: Unblock Failed");
                    Log.Error(e.ToString());
                    throw;
                }
                finally
                {
                    itemVm.OperationEnded();
                }
            }, o => o is IInheritedTeamViewModel teamVm && !teamVm.IsBusy);
            
            
            // AddTeam and RemoveTeam call the server first and move the team in the UI only
            // after the call succeeds, so a failed call leaves both lists unchanged.
            AddTeam = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    var availableValue = (AvailableTeamViewModel)o;

                    // The picker closes before the server call, so it stays closed even when the
                    // call fails.
                    IsAddTeamOpen = false;

                    await _ioc.ManageFolderSecurityActionPatchUow(new ManageFolderSecurityActionPatchUowInput(Items.First(), availableValue.Id, ManageFolderSecurityActionOperation.Allow, _input.Connection, _input.CancellationToken)).Run();

                    // List edits go through the dispatcher provider at normal priority, so the
                    // observable collections change on the dispatcher thread.
                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        // The new allowed entry copies only Id and Name; the available item passed
                        // in is removed by reference.
                        AllowedTeams.Add(new AllowedTeamViewModel { Id = availableValue.Id, Name = availableValue.Name });
                        AvailableTeams.Remove(availableValue);
                    }, DispatcherPriority.Normal, _input.CancellationToken);
                }
                catch (Exception e)
                {
                    Log.Warning($"{this}: Add team Failed");
                    Log.Error(e.ToString());
                    throw;
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy && o is AvailableTeamViewModel);
            
            // Reverse of AddTeam: sends the Remove operation, then moves the team back as a new
            // AvailableTeamViewModel.
            RemoveTeam = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    var allowedTeamValue = (AllowedTeamViewModel)o;
                    
                    await _ioc.ManageFolderSecurityActionPatchUow(new ManageFolderSecurityActionPatchUowInput(Items.First(), allowedTeamValue.Id, ManageFolderSecurityActionOperation.Remove, _input.Connection, _input.CancellationToken)).Run();
                    
                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        AvailableTeams.Add(new AvailableTeamViewModel { Id = allowedTeamValue.Id, Name = allowedTeamValue.Name });
                        AllowedTeams.Remove(allowedTeamValue);
                    }, DispatcherPriority.Normal, _input.CancellationToken);
                }
                catch (Exception e)
                {
                    Log.Warning($"{this}: Remove Team Failed");
                    Log.Error(e.ToString());
                    throw;
                }
                finally
                {
                    OperationEnded();
                }

            }, o => !IsBusy && o is AllowedTeamViewModel);

            // Next has no catch, so a failed post is not logged here and reaches the caller;
            // finally still ends the busy state.
            Next = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    await _ioc.ManageFolderSecurityActionPostUow(new ManageFolderSecurityActionPostUowInput(ActionInformation, Items.First(), _input.Connection, _input.CancellationToken)).Run();
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy);
        }

        /// <summary>
        /// The lists are appended to and never cleared, so a second call adds every team again; the
        /// busy state covers both the fetch and the dispatcher work.
        /// </summary>
        public async Task Initialise()
        {
            OperationStarted();
            try
            {
                var response = await _ioc.ManageFolderSecurityActionGetUow(new ManageFolderSecurityActionGetUowInput(ActionInformation, Items.First(), _input.Connection, _input.CancellationToken)).Run();

                await _dispatcherProvider.InvokeAsync(() =>
                {
                    foreach (var team in response.InheritedTeams)
                    {
                        // Blocked state comes from matching Id against BlockedTeams: with
                        // inherited teams 1 and 2 and blocked team 2, team 1 starts unblocked and
                        // team 2 blocked. Each item gets the dispatcher provider before it is
                        // added.
                        var itemVm = new InheritedTeamViewModel(team.Id, team.Name, response.BlockedTeams.Any(t => t.Id.Equals(team.Id)));
                        ((IDispatcherProviderConsumer)itemVm).SetDispatcherProvider(DispatcherProvider);
                        InheritedTeams.Add(itemVm);
                    }

                    foreach (var team in response.AvailableTeams)
                    {
                        var itemVm = new AvailableTeamViewModel { Id = team.Id, Name = team.Name };
                        ((IDispatcherProviderConsumer)itemVm).SetDispatcherProvider(DispatcherProvider);
                        AvailableTeams.Add(itemVm);
                    }

                    foreach (var team in response.AllowedTeams)
                    {
                        var itemVm = new AllowedTeamViewModel { Id = team.Id, Name = team.Name };
                        ((IDispatcherProviderConsumer)itemVm).SetDispatcherProvider(DispatcherProvider);
                        AllowedTeams.Add(itemVm);
                    }
                }, DispatcherPriority.Normal, _input.CancellationToken);
            }
            catch (Exception e)
            {
                // Failure is logged as a warning plus the full exception text, then rethrown to
                // the caller of Initialise.
                Log.Warning($"{this}: Init Failed");
                Log.Error(e.ToString());
                throw;
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
