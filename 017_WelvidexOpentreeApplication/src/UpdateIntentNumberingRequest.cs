/*
 * Request carrying the Guid of the numbering to set on an intent.
 */
namespace Welvidex.Opentree.Application
{
	public class UpdateIntentNumberingRequest
	{
		public System.Guid NumberingId { get; set; }
	}
}
