/*
 * Memberless class implementing IActionIdentifier, meaningful solely through its distinct type.
 */
namespace Welvidex.Opentree.Application
{
	public class DownloadDocumentToBackgroundActionIdentifier : IActionIdentifier
	{

	}
}
