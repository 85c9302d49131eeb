/*
 * IActionIdentifier marker with an empty body; instances are fully interchangeable.
 */
namespace Welvidex.Opentree.Application
{
	public class UpdateDocumentPreviewActionIdentifier : IActionIdentifier
	{

	}
}
