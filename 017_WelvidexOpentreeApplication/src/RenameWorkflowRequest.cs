/*
 * Request carrying a workflow's new name in NewName, not Name.
 */
namespace Welvidex.Opentree.Application
{
	public class RenameWorkflowRequest
	{
		public string NewName { get; set; }
	}
}
