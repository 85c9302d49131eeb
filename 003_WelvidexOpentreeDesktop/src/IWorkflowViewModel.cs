/*
 * Declares the workflow settings view model, which holds a workflow record, its context id, a
 * name, lists of stage and task view models, and expand, manage and delete commands. Also declares
 * its transient aggregate, which supplies the messenger, a delete-workflow unit of work, and
 * factories for the manage workflow, stage and task view models.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IWorkflowViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<DeleteWorkflowUowInput, Owned<IDeleteWorkflowUow>> DeleteWorkflowUow { get; set; }

        Func<ManageWorkflowViewModelInput, IManageWorkflowViewModel> CreateManageWorkflowViewModel { get; set; }

        Func<WorkflowStageViewModelInput, IWorkflowStageViewModel> CreateWorkflowStageViewModel { get; set; }

        Func<WorkflowTaskViewModelInput, IWorkflowTaskViewModel> CreateWorkflowTaskViewModel { get; set; }
    }

    public interface IWorkflowViewModel : ISettingsContainerViewModel
    {
        bool IsExpanded { get; set; }
        string Name { get; set; }
        long ContextId { get; }
        WorkflowDto Workflow { get; }
        /// <summary>
        /// Stages and Tasks use the same view model interfaces that the aggregate's stage and task
        /// factories return.
        /// </summary>
        IList<IWorkflowStageViewModel> Stages { get; }
        IList<IWorkflowTaskViewModel> Tasks { get; }
        ICommand ExpandCommand { get; }
        ICommand ManageCommand { get; }
        ICommand DeleteCommand { get; }
    }
}
