/*
 * Request body carrying only a new description for a workflow.
 */
namespace Welvidex.Opentree.Application
{
	public class EditWorkflowDescriptionRequest
	{
		public string Description { get; set; }
	}
}
