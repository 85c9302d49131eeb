/*
 * Response wrapping a single workflow, held as one WorkflowDto value.
 */
namespace Welvidex.Opentree.Application
{
	public class GetWorkflowResponse
	{
		public WorkflowDto Workflow { get; set; }
	}
}
