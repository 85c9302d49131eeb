/*
 * Stateless IActionIdentifier implementation whose sole information is its distinct type.
 */
namespace Welvidex.Opentree.Application
{
	public class UpdateDocumentLinkedTextActionIdentifier : IActionIdentifier
	{

	}
}
