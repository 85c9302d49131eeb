/*
 * Response pairing an action's identifier with its action type.
 */
namespace Welvidex.Opentree.Application
{
	public class GetCurrentActionResponse
	{
		public IActionIdentifier Identifier { get; set; }
		public ActionTypeDto ActionType { get; set; }
	}
}
