/*
 * Lists all teams for the settings screen and lets the user add or delete teams. NavigateTo
 * fetches teams, users and rights in one call and stores the filtered, sorted users and rights in
 * static properties shared by every instance. It then rebuilds Teams with one view model per team
 * and navigates all of them concurrently. AddTeamCommand picks an unused default name, creates the
 * team on the server, adds and loads its view model and opens its management page.
 * DeleteTeamCommand is handed to every team view model; it removes a team from the server and then
 * from Teams.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Welvidex.Bim.Tools.Managed;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    internal class TeamsSettingsContentViewModel : AbstractViewModel, ITeamsSettingsContentViewModel
    {
        private readonly ITeamsSettingsContentViewModelAggregateService _ioc;
        private readonly TeamsSettingsContentViewModelInput _input;

        /// <summary>
        /// Static, so the latest NavigateTo of any instance sets these for all instances; they stay
        /// null until the first call completes.
        /// </summary>
        public static List<RoleMemberDto> AllUsers { get; private set; }
        public static List<RightDto> AllRights { get; private set; }

        public IList<ITeamViewModel> Teams { get; } = new ObservableCollection<ITeamViewModel>();

        public ICommand AddTeamCommand { get; }
        public ICommand DeleteTeamCommand { get; }

        public TeamsSettingsContentViewModel(ITeamsSettingsContentViewModelAggregateService ioc, TeamsSettingsContentViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            string newTeamDefaultName = null;
            // The translator fills in the default team name through the ref argument, starting
            // from null.
            StringTranslatorCs.StaticTranslateStringFromMdb("New Team", "S1549", (long)TranslatorId.CommandLine, ref newTeamDefaultName);

            AddTeamCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    // Trial names append a counter: first the default name followed by 0, then 1,
                    // and so on. A name is rejected if any existing trimmed team name contains it,
                    // so when a team's name ends in 10, the name ending in 1 is also skipped as a
                    // substring match.
                    int count = 0;
                    string name = $"{newTeamDefaultName} {count++}";
                    while (Teams.Any((ITeamViewModel i) => i.TeamName.Trim().Contains(name)))
                    {
                        name = $"{newTeamDefaultName} {count++}";
                    }

                    CreateTeamResponse createTeamResponse = await _ioc.CreateTeamUow.Invoke(new CreateTeamUowInput(name, _input.Connection, _input.CancellationToken)).Run();
                    // Only the id and name are set on the new DTO, and the team view model is
                    // built from it rather than from a fresh server fetch.
                    TeamDto teamDto = new TeamDto
                    {
                        Id = createTeamResponse.TeamId,
                        Name = name
                    };
                    ITeamViewModel newTeamViewModel = await _dispatcherProvider.InvokeAsync(delegate
                    {
                        ITeamViewModel teamViewModel = _ioc.CreateTeamViewModel.Invoke(new TeamViewModelInput(_input.ViewId, _input.RootModel, teamDto, DeleteTeamCommand, _input.Connection, _input.CancellationToken));
                        Teams.Add(teamViewModel);
                        return teamViewModel;
                    }, cancellationToken: _input.CancellationToken);
                    // The new team is loaded before its management page is created, announced
                    // through the messenger and navigated.
                    await newTeamViewModel.NavigateTo();
                    IManageTeamViewModel manageTeamViewModel = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateManageTeamViewModel.Invoke(new ManageTeamViewModelInput(_input.ViewId, newTeamViewModel, _input.Connection, _input.CancellationToken)), cancellationToken: _input.CancellationToken);
                    _ioc.ApplicationMessenger.Send(new GotoSettingMessage(manageTeamViewModel, _input.RootModel), _input.ViewId);
                    await manageTeamViewModel.NavigateTo();
                }
                finally
                {
                    OperationEnded();
                }
            }, (object o) => !IsBusy);
            DeleteTeamCommand = new RelayCommand(async o =>
            {
                // Any parameter that is not a team view model is ignored without starting an
                // operation.
                if (o is ITeamViewModel model)
                {
                    OperationStarted();
                    try
                    {
                        await _ioc.DeleteTeamUow.Invoke(new DeleteTeamUowInput(model.TeamDto, _input.Connection, _input.CancellationToken)).Run();
                        // The team leaves the list only after the server delete succeeds; a failed
                        // delete throws and leaves it listed.
                        await _dispatcherProvider.InvokeAsync(() => Teams.Remove(model), cancellationToken: _input.CancellationToken);
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }
            }, (object o) => !IsBusy);
        }

        public Task Refresh()
        {
            return Task.CompletedTask;
        }

        public async Task NavigateTo()
        {
            OperationStarted();
            try
            {
                GetTeamsResponse getTeamsResponse = await _ioc.GetTeamsUow.Invoke(new GetTeamsUowInput(_input.Connection, _input.CancellationToken)).Run();
                // Deleted users are dropped and the rest are sorted by display name.
                AllUsers = (from user in getTeamsResponse.AllUsers
                            where !user.Deleted
                            orderby user.DisplayName
                            select user).ToList();
                // Rights are ordered by the runtime type name of each Identifier, not by its
                // value; rights sharing an identifier type keep their server order, since OrderBy
                // is stable.
                AllRights = getTeamsResponse.AllRights.OrderBy((RightDto right) => right.Identifier.GetType().Name).ToList();
                await _dispatcherProvider.InvokeAsync(delegate
                {
                    // Clearing first makes repeated navigation rebuild the list rather than append
                    // to it.
                    Teams.Clear();
                    foreach (TeamDto team in getTeamsResponse.Teams)
                    {
                        ITeamViewModel teamViewModel = _ioc.CreateTeamViewModel.Invoke(new TeamViewModelInput(_input.ViewId, _input.RootModel, team, DeleteTeamCommand, _input.Connection, _input.CancellationToken));
                        Teams.Add(teamViewModel);
                    }
                }, cancellationToken: _input.CancellationToken);
                // Each team then rebuilds and initialises its roles, with all teams running
                // concurrently, and the finally block runs only once all of them have completed.
                await Task.WhenAll(Teams.Select((ITeamViewModel i) => i.NavigateTo()));
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
