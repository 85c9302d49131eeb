/*
 * Request body carrying only the new name for an intent.
 */
namespace Welvidex.Opentree.Application
{
	public class RenameIntentRequest
	{
		public string Name { get; set; }
	}
}
