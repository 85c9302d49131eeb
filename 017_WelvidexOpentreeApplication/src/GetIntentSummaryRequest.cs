/*
 * Request naming, by Guid, the intent whose summary is wanted.
 */
namespace Welvidex.Opentree.Application
{
	public class GetIntentSummaryRequest
	{
        public System.Guid IntentId { get; set; }
	}
}
