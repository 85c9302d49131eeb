/*
 * Request body carrying only the name for a new workflow.
 */
namespace Welvidex.Opentree.Application
{
	public class CreateWorkflowRequest
	{
		public string Name { get; set; }
	}
}
