/*
 * Response carrying an intent's keywords; the list defaults to null.
 */
namespace Welvidex.Opentree.Application
{
	public class GetIntentKeywordsResponse
	{
		public System.Collections.Generic.List<KeywordDto> Keywords { get; set; }
	}
}
