/*
 * Memberless class implementing IActionIdentifier, distinguished only by its concrete type.
 */
namespace Welvidex.Opentree.Application
{
	public class UpdateDocumentReferencesActionIdentifier : IActionIdentifier
	{

	}
}
