/*
 * Describes a workflow with its stages and task definitions, where each stage lists its viable
 * tasks. No list has an initializer, so each is null until assigned.
 */
namespace Welvidex.Opentree.Application
{
	public class WorkflowDto
	{
		public System.Guid Id { get; set; }
		public string Name { get; set; }
		public System.Collections.Generic.List<WorkflowStageDto> Stages { get; set; }
		public System.Collections.Generic.List<TaskDefinitionDto> Tasks { get; set; }
	}

	public class WorkflowStageDto
	{
		public System.Guid StageId { get; set; }
		public string StageName { get; set; }
		public System.Collections.Generic.List<ViableTaskDto> ViableTasks { get; set; }
	}
}
