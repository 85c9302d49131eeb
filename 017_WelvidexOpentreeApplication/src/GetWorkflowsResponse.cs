/*
 * Response carrying a list of WorkflowDto values, null until assigned.
 */
namespace Welvidex.Opentree.Application
{
	public class GetWorkflowsResponse
	{
		public System.Collections.Generic.List<WorkflowDto> Workflows { get; set; }
	}
}
