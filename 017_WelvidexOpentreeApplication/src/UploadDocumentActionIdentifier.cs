/*
 * Empty marker class implementing IActionIdentifier; instances hold no data at all.
 */
namespace Welvidex.Opentree.Application
{
	public class UploadDocumentActionIdentifier : IActionIdentifier
	{

	}
}
