/*
 * Dependencies of a role item. Three unit-of-work factories delete a role, rename it and set its
 * description; each returns its unit of work in Owned, so whoever calls it disposes it. A further
 * factory builds the workflow rights view model.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface IRoleItemAggregateService
    {
        Func<DeleteRoleUowInput, Owned<IDeleteRoleUow>> DeleteRoleUow { get; set; }

        Func<RenameRoleUowInput, Owned<IRenameRoleUow>> RenameRoleUow { get; set; }

        Func<SetRoleDescriptionUowInput, Owned<ISetRoleDescriptionUow>> SetRoleDescriptionUow { get; set; }

        Func<ManageWorkflowRightsViewModelInput, IManageWorkflowRightsViewModel> CreateManageWorkflowRightsViewModel { get; set; }
    }
}
