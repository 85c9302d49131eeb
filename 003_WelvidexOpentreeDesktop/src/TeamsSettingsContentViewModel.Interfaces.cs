/*
 * Declares the teams settings content, a settings container listing team view models with add and
 * delete commands, and its aggregate service. The service supplies the messenger, Owned factories
 * for deleting, listing and creating teams, and factories for team and team management view
 * models.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface ITeamsSettingsContentViewModel : ISettingsContainerViewModel
    {
        /// <summary>
        /// Teams is an IList rather than an observable collection, so this contract alone promises
        /// bound views no change notifications.
        /// </summary>
        IList<ITeamViewModel> Teams { get; }

        ICommand AddTeamCommand { get; }

        ICommand DeleteTeamCommand { get; }
    }

    [IocAggregateService(AggregateServiceInstanceScope.PerDependency)]
    internal interface ITeamsSettingsContentViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<DeleteTeamUowInput, Owned<IDeleteTeamUow>> DeleteTeamUow { get; set; }

        Func<GetTeamsUowInput, Owned<IGetTeamsUow>> GetTeamsUow { get; set; }

        Func<CreateTeamUowInput, Owned<ICreateTeamUow>> CreateTeamUow { get; set; }

        Func<TeamViewModelInput, ITeamViewModel> CreateTeamViewModel { get; set; }

        Func<ManageTeamViewModelInput, IManageTeamViewModel> CreateManageTeamViewModel { get; set; }
    }
}
