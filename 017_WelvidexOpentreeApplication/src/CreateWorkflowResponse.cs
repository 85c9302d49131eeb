/*
 * Response carrying the Guid that identifies a newly created workflow.
 */
namespace Welvidex.Opentree.Application
{
	public class CreateWorkflowResponse
	{
		public System.Guid Id { get; set; }
	}
}
