/*
 * Gives the workflow rights view model the messenger and units of work for adding and removing
 * role rights and for fetching workflows.
 */
using System;
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Settings.Workflow;
using Welvidex.Opentree.Desktop.Common;


namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Instance)]
    internal interface IManageWorkflowRightsViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
        Func<AddRoleRightUowInput,Owned<IAddRoleRightUow>> AddRoleRightUow {get;set;}
        Func<RemoveRoleRightUowInput,Owned<IRemoveRoleRightUow>> RemoveRoleRightUow {get;set;}
        Func<GetWorkflowsUowInput, Owned<IGetWorkflowsUow>> GetWorkflowsUow {get;set;}
        /// <summary>
        /// Takes an IocKey as well as the input and returns an IIocKeyedTypeResolver rather than
        /// the task definition view model itself.
        /// </summary>
        Func<TaskDefinitionViewModelInput, IocKey, IIocKeyedTypeResolver<ITaskDefinitionViewModel>> CreateTaskDefinitionViewModel {get;set;}
    }
}
