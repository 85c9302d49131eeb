/*
 * Stateless IActionIdentifier whose concrete type is the only thing it conveys.
 */
namespace Welvidex.Opentree.Application
{
	public class UploadDocumentFromBackgroundActionIdentifier : IActionIdentifier
	{

	}
}
