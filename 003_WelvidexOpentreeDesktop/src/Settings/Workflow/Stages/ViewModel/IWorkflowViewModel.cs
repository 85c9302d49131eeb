/*
 * Defines a workflow settings view model: an expandable, named container over a workflow DTO, its
 * stage view models, task definitions and commands.
 */
using Welvidex.Opentree.Application;
using System.Collections.Generic;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.Settings.Workflow.Stages.ViewModel
{
	using ICommand = System.Windows.Input.ICommand;

	public interface IWorkflowViewModel : ISettingsContainerViewModel
	{
		/// <summary>
		/// Only IsExpanded and Name are settable through this interface.
		/// </summary>
		bool IsExpanded { get; set; }
		string Name { get; set; }

		long ContextId { get; }
		WorkflowDto Workflow { get; }
		IList<IWorkflowStageViewModel> Stages { get; }
		IList<TaskDefinitionDto> Tasks { get; }
		ICommand ExpandCommand { get; }
		ICommand ManageCommand { get; }
		ICommand DeleteCommand { get; }
	}
}
