/*
 * Declares a team view model for settings, with an editable name and description, the team data it
 * wraps, role view models and manage and delete commands, plus its aggregate service with the
 * messenger and factories for role and team management view models.
 */
using System;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.CommandWpf;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Identity;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    using Autofac.Extras.Bootstrap;

    public interface ITeamViewModel : ISettingsContainerViewModel
    {
        string TeamDescription { get; set; }

        string TeamName { get; set; }

        /// <summary>
        /// The Identity qualifier names the namespace that TeamDto is taken from.
        /// </summary>
        Identity.TeamDto TeamDto { get; }

        ObservableCollection<IRoleViewModel> Roles { get; }

        ICommand ManageCommand { get; }

        ICommand DeleteCommand { get; }
    }

    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITeamViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<RoleViewModelInput, IRoleViewModel> CreateRoleViewModel { get; set; }

        Func<ManageTeamViewModelInput, IManageTeamViewModel> CreateManageTeamViewModel { get; set; }
    }
}
