/*
 * Request carrying only the Guid of the workflow to update.
 */
namespace Welvidex.Opentree.Application
{
	public class UpdateWorkflowRequest
	{
		public System.Guid WorkflowId { get; set; }
	}
}
