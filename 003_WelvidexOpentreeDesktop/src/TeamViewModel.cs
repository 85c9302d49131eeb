/*
 * Presents one team in the settings UI: its name, description, an observable list of role view
 * models, and commands to manage or delete it. TeamViewModelInput bundles what the parent
 * supplies, including a delete command that the parent shares across all its teams. NavigateTo
 * rebuilds Roles from the team DTO's roles and then initialises every role view model
 * concurrently. ManageCommand creates a manage view model, announces it through the application
 * messenger and navigates it. Each operation is bracketed by OperationStarted and OperationEnded,
 * and the commands refuse to run while IsBusy is true.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Identity;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public class TeamViewModelInput
    {
        public Guid ViewId { get; }
        public ISettingsContainerViewModel RootModel { get; }
        public TeamDto Team { get; }
        public ICommand DeleteTeamCommand { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public TeamViewModelInput(Guid viewId, ISettingsContainerViewModel rootModel, TeamDto team, ICommand deleteTeamCommand, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id is refused and reported as ArgumentNullException; the id is later
            // passed to the application messenger with each navigation message.
            if (viewId == Guid.Empty)
                throw new ArgumentNullException(nameof(viewId));
            ViewId = viewId;
            RootModel = rootModel ?? throw new ArgumentNullException(nameof(rootModel));
            Team = team ?? throw new ArgumentNullException(nameof(team));
            // The delete command comes from the parent list, which receives this view model as the
            // command parameter and removes it from its own Teams.
            DeleteTeamCommand = deleteTeamCommand ?? throw new ArgumentNullException(nameof(deleteTeamCommand));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class TeamViewModel : AbstractViewModel, ITeamViewModel, ISettingsContainerViewModel, IViewModel, IConcertinaControl
    {
        #region Data

        private readonly ITeamViewModelAggregateService _ioc;
        private readonly TeamViewModelInput _input;

        private bool _isExpanded;
        private string _teamDescription;
        private string _teamName;

        #endregion Data

        #region IConcertinaControl

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        #endregion IConcertinaControl

        #region Properties

        /// <summary>
        /// Setting the name or description only updates the field and raises change notification;
        /// the TeamDto is left unchanged.
        /// </summary>
        public string TeamDescription
        {
            get => _teamDescription;
            set
            {
                _teamDescription = value;
                OnPropertyChanged(nameof(TeamDescription));
            }
        }

        public string TeamName
        {
            get => _teamName;
            set
            {
                _teamName = value;
                OnPropertyChanged(nameof(TeamName));
            }
        }

        #endregion Properties

        #region ViewModels & Service

        public ObservableCollection<IRoleViewModel> Roles { get; } = new ObservableCollection<IRoleViewModel>();

        /// <summary>
        /// Returns the DTO exactly as supplied in the input, so it keeps the name and description
        /// the view model was built with.
        /// </summary>
        public TeamDto TeamDto => _input.Team;

        #endregion ViewModels & Service

        #region Command Properties

        public ICommand ManageCommand { get; }
        public ICommand DeleteCommand { get; }
        public ICommand ExpandCommand { get; }

        #endregion Command Properties

        public TeamViewModel(ITeamViewModelAggregateService ioc, TeamViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            TeamName = _input.Team.Name;
            TeamDescription = _input.Team.Description;
            DeleteCommand = _input.DeleteTeamCommand;
            // The manage view model is created through the dispatcher provider. The
            // GotoSettingMessage is then sent for this view id with the root model, and the new
            // page is navigated; OperationEnded runs in finally even if any step throws.
            ManageCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    IManageTeamViewModel manageTeamViewModel = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateManageTeamViewModel.Invoke(new ManageTeamViewModelInput(_input.ViewId, this, _input.Connection, _input.CancellationToken)), cancellationToken: _input.CancellationToken);
                    _ioc.ApplicationMessenger.Send(new GotoSettingMessage(manageTeamViewModel, _input.RootModel), _input.ViewId);
                    await manageTeamViewModel.NavigateTo();
                }
                finally
                {
                    OperationEnded();
                }
            }, (object o) => !IsBusy);
            ExpandCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                }
                finally
                {
                    OperationEnded();
                }
            }, (object o) => !IsBusy);
        }

        /// <summary>
        /// Completes at once without reloading anything.
        /// </summary>
        public Task Refresh()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Can be called repeatedly: Roles is cleared first, so earlier role view models are
        /// dropped rather than duplicated.
        /// </summary>
        public async Task NavigateTo()
        {
            OperationStarted();
            try
            {
                await _dispatcherProvider.InvokeAsync(delegate
                {
                    Roles.Clear();
                    foreach (RoleDto role in _input.Team.Roles)
                    {
                        // Each role view model gets the view id, team, role DTO, connection and
                        // token, so it can act on its role on its own.
                        var roleViewModel = _ioc.CreateRoleViewModel.Invoke(new RoleViewModelInput(_input.ViewId, _input.Team, role, _input.Connection, _input.CancellationToken));
                        Roles.Add(roleViewModel);
                    }
                }, cancellationToken: _input.CancellationToken);
                // Initialise is started for every role after the list is filled, outside the
                // dispatcher callback. If any of them fails, the WhenAll task faults only after
                // all have finished, and OperationEnded still runs.
                await Task.WhenAll(Roles.Select((IRoleViewModel i) => i.Initialise()));
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
