/*
 * Supplies a workflow management view model with the messenger and units of work to get stages,
 * get a workflow and create a workflow task. It also provides a factory for workflow stage view
 * models.
 */
using System;
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Instance)]
    internal interface IManageWorkflowViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
        Func<GetStagesUowInput, Owned<IGetStagesUow>> GetStagesUow { get; set; }
        Func<GetWorkflowUowInput, Owned<IGetWorkflowUow>> GetWorkflowUow { get; set; }
        Func<CreateWorkflowTaskUowInput, Owned<ICreateWorkflowTaskUow>> CreateWorkflowTaskUow { get; set; }
        Func<WorkflowStageViewModelInput, IWorkflowStageViewModel> CreateWorkflowStageViewModel { get; set; }

    }
}
