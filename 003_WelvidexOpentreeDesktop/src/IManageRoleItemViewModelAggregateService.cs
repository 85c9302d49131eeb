/*
 * Supplies a role item view model with units of work for renaming a role, setting its description,
 * and adding or removing rights and members. Each unit of work is created from its own input and
 * wrapped in Owned. It also builds the workflow rights view model, which is returned unwrapped.
 */
using System;
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Instance)]
    internal interface IManageRoleItemViewModelAggregateService
    {
        Func<RenameRoleUowInput, Owned<IRenameRoleUow>> RenameRoleUow { get; set; }

        Func<SetRoleDescriptionUowInput, Owned<ISetRoleDescriptionUow>> SetRoleDescriptionUow { get; set; }

        /// <summary>
        /// Rights and members each come as an add and remove pair of units of work.
        /// </summary>
        Func<AddRoleRightUowInput, Owned<IAddRoleRightUow>> AddRoleRightUow { get; set; }

        Func<RemoveRoleRightUowInput, Owned<IRemoveRoleRightUow>> RemoveRoleRightUow { get; set; }

        Func<AddRoleMemberUowInput, Owned<IAddRoleMemberUow>> AddRoleMemberUow { get; set; }

        Func<RemoveRoleMemberUowInput, Owned<IRemoveRoleMemberUow>> RemoveRoleMemberUow { get; set; }

        Func<ManageWorkflowRightsViewModelInput, IManageWorkflowRightsViewModel> CreateManageWorkflowRightsViewModel { get; set; }
    }
}
