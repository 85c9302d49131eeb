/*
 * Declares a workflow stage view model that holds its stage record, toggles an add button and
 * asynchronously adds viable task definitions. Its aggregate builds task definition view models
 * through a keyed resolver, as the work workflow task aggregate does.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Settings.Workflow;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IWorkflowStageViewModelAggregateService
    {
        Func<TaskDefinitionViewModelInput, IocKey, IIocKeyedTypeResolver<ITaskDefinitionViewModel>> CreateTaskDefinitionViewModel { get; set; }
    }

    public interface IWorkflowStageViewModel : IViewModel
    {
        bool IsShowAddButton { get; set; }

        Task AddAvailableTasks(IEnumerable<TaskDefinitionDto> viableTaskDtos);

        WorkflowStageDto StageDto { get; }
    }
}
