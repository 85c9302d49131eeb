/*
 * Edits one team: its name, its description and its roles. TeamName and TeamDescription read and
 * write the input's TeamModel directly, while TeamDto holds the last value saved to the server.
 * The name and description commands call a unit of work only when the edited value differs from
 * the DTO, and they update the DTO only after that call returns. Roles mirrors TeamModel.Roles:
 * NavigateTo rebuilds it, and adding or deleting a role changes both lists on the dispatcher after
 * the server call succeeds. Every command brackets its work with OperationStarted and
 * OperationEnded and is disabled while IsBusy.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;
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

    [IocType]
    internal class ManageTeamViewModel : AbstractViewModel, IManageTeamViewModel
    {
        private readonly IManageTeamViewModelAggregateService _ioc;
        private readonly ManageTeamViewModelInput _input;
        private bool _hasTeamNameFocus;

        public string TeamDescription
        {
            // Edits go straight into TeamModel; TeamDescriptionCommand compares them against
            // TeamDto to decide whether to save.
            get => _input.TeamModel.TeamDescription;
            set
            {
                _input.TeamModel.TeamDescription = value;
                OnPropertyChanged(nameof(TeamDescription));
            }
        }

        public bool HasTeamNameFocus
        {
            get => _hasTeamNameFocus;
            set
            {
                _hasTeamNameFocus = value;
                OnPropertyChanged(nameof(HasTeamNameFocus));
            }
        }

        public string TeamName
        {
            get => _input.TeamModel.TeamName;
            set
            {
                _input.TeamModel.TeamName = value;
                OnPropertyChanged(nameof(TeamName));
            }
        }

        public IList<IManageRoleItemViewModel> Roles { get; } = new ObservableCollection<IManageRoleItemViewModel>();

        public ICommand TeamNameCommand { get; }

        public ICommand TeamDescriptionCommand { get; }

        public ICommand AddRoleCommand { get; }

        public ICommand DeleteRoleCommand { get; }

        public ManageTeamViewModel(IManageTeamViewModelAggregateService ioc, ManageTeamViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            string newRoleDefaultName = null;
            // The translated default role name is captured by AddRoleCommand below and used as the
            // prefix for new role names.
            StringTranslatorCs.StaticTranslateStringFromMdb("New Role", "S1548", (long)TranslatorId.CommandLine, ref newRoleDefaultName);
            // Parameters that are not role items are ignored. DeleteRole calls OperationStarted
            // again inside this bracket, and each call is paired with OperationEnded in its own
            // finally block.
            DeleteRoleCommand = new RelayCommand(async o =>
            {
                if (!(o is IManageRoleItemViewModel model))
                {
                    return;
                }

                OperationStarted();
                try
                {
                    await DeleteRole(model);
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy);
            AddRoleCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    // Postfix increment means the first candidate uses 0. If existing roles are
                    // "<prefix> 0" and "<prefix> 1", the candidates go 0, 1, 2 and the new role
                    // gets "<prefix> 2". The test is a substring match on trimmed names, so a role
                    // named "<prefix> 10" also blocks "<prefix> 1".
                    int count = 0;
                    string name = $"{newRoleDefaultName} {count++}";
                    while (Roles.Any(role => role.Name.Trim().Contains(name)))
                    {
                        name = $"{newRoleDefaultName} {count++}";
                    }

                    // The role is created on the server first; if this throws, nothing is added
                    // locally and the finally block still ends the operation.
                    CreateRoleResponse createRoleResponse = await _ioc.CreateRoleUow(new CreateRoleUowInput(_input.TeamModel.TeamDto, name, _input.Connection, _input.CancellationToken)).Run();

                    // Both role lists are changed on the dispatcher because Roles is an
                    // ObservableCollection the view observes.
                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        IRoleViewModel roleModel = _ioc.CreateRoleViewModel(new RoleViewModelInput(_input.ViewId, _input.TeamModel.TeamDto, new RoleDto() { Id = createRoleResponse.RoleId, Name = name }, _input.Connection, _input.CancellationToken));
                        roleModel.WorkflowRights.Initialize();
                        _input.TeamModel.Roles.Add(roleModel);

                        // Passing DeleteRoleCommand lets each role item ask this view model to
                        // delete it.
                        IManageRoleItemViewModel model = _ioc.CreateManageRoleItemViewModel(new ManageRoleItemViewModelInput(_input.ViewId, roleModel, DeleteRoleCommand, _input.Connection, _input.CancellationToken));
                        Roles.Add(model);
                        // The new role is shown expanded with its name field focused, ready to be
                        // renamed.
                        model.HasNameFocus = true;
                        model.IsExpanded = true;
                    }, _input.CancellationToken);
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy);
            TeamDescriptionCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    // A null description becomes empty so the Equals call below cannot throw on
                    // null.
                    if (TeamDescription == default)
                    {
                        TeamDescription = string.Empty;
                    }

                    // Ordinal comparison: an unchanged description returns without a server call,
                    // and finally still ends the operation.
                    if (TeamDescription.Equals(_input.TeamModel.TeamDto.Description, StringComparison.Ordinal))
                    {
                        return;
                    }

                    await _ioc.SetTeamDescriptionUow(new SetTeamDescriptionInput(_input.TeamModel.TeamDto, TeamDescription, _input.Connection, _input.CancellationToken)).Run();
                    // TeamDto is updated only after the save succeeds, so a failed save leaves the
                    // old value and the next attempt tries again.
                    _input.TeamModel.TeamDto.Description = TeamDescription;
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy);
            TeamNameCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    // A blank or whitespace name reverts to the saved name, which then matches
                    // TeamDto, so the method returns without renaming.
                    if (string.IsNullOrWhiteSpace(TeamName))
                    {
                        TeamName = _input.TeamModel.TeamDto.Name;
                    }

                    if (TeamName.Equals(_input.TeamModel.TeamDto.Name, StringComparison.Ordinal))
                    {
                        return;
                    }

                    await _ioc.RenameTeamUow(new RenameTeamUowInput(_input.TeamModel.TeamDto, TeamName, _input.Connection, _input.CancellationToken)).Run();
                    _input.TeamModel.TeamDto.Name = TeamName;
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy);
        }

        public Task Refresh()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Rebuilds Roles from TeamModel.Roles on each navigation, so changes made elsewhere to the
        /// model's roles show up here.
        /// </summary>
        public async Task NavigateTo()
        {
            OperationStarted();
            try
            {

                await _dispatcherProvider.InvokeAsync(() =>
                {
                    Roles.Clear();
                    foreach (IRoleViewModel role in _input.TeamModel.Roles)
                    {
                        Roles.Add(_ioc.CreateManageRoleItemViewModel(new ManageRoleItemViewModelInput(_input.ViewId, role, DeleteRoleCommand, _input.Connection, _input.CancellationToken)));
                    }
                }, _input.CancellationToken);
            }
            finally
            {
                OperationEnded();
                // Focus goes to the team name even if the rebuild fails or is cancelled.
                HasTeamNameFocus = true;
            }
        }

        /// <summary>
        /// Deletes on the server first, then removes the item from Roles and its role model from
        /// TeamModel.Roles. If the server call throws, both lists stay unchanged.
        /// </summary>
        private async Task DeleteRole(IManageRoleItemViewModel model)
        {
            if (model == default)
            {
                throw new ArgumentNullException(nameof(model));
            }

            OperationStarted();
            try
            {
                await _ioc.DeleteRoleUow(new DeleteRoleUowInput(_input.TeamModel.TeamDto, model.RoleModel.RoleDto, _input.Connection, _input.CancellationToken)).Run();

                await _dispatcherProvider.InvokeAsync(() =>
                {
                    Roles.Remove(model);
                    _input.TeamModel.Roles.Remove(model.RoleModel);
                }, _input.CancellationToken);
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
