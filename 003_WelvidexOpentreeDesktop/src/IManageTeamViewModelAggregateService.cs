/*
 * Gives a team management view model units of work to create and delete roles, rename the team and
 * set its description. It also provides factories for role view models and role item view models.
 */
using System;
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Instance)]
    internal interface IManageTeamViewModelAggregateService
    {
        Func<CreateRoleUowInput, Owned<ICreateRoleUow>> CreateRoleUow { get; set; }

        Func<DeleteRoleUowInput, Owned<IDeleteRoleUow>> DeleteRoleUow { get; set; }

        /// <summary>
        /// Role view models and role item view models come from separate factories with separate
        /// input types.
        /// </summary>
        Func<RoleViewModelInput, IRoleViewModel> CreateRoleViewModel { get; set; }

        Func<RenameTeamUowInput, Owned<IRenameTeamUow>> RenameTeamUow { get; set; }

        Func<SetTeamDescriptionInput, Owned<ISetTeamDescriptionUow>> SetTeamDescriptionUow { get; set; }

        Func<ManageRoleItemViewModelInput, IManageRoleItemViewModel> CreateManageRoleItemViewModel { get; set; }
    }
}
