/*
 * Request body carrying only a new description for an intent.
 */
namespace Welvidex.Opentree.Application
{
	public class EditIntentDescriptionRequest
	{
		public string Description { get; set; }
	}
}
