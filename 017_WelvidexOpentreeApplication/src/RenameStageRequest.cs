/*
 * Request carrying a stage's new name in NewName, not Name.
 */
namespace Welvidex.Opentree.Application
{
	public class RenameStageRequest
	{
		public string NewName { get; set; }
	}
}
