/*
 * Empty IActionIdentifier marker type, holding no data beyond the class itself.
 */
namespace Welvidex.Opentree.Application
{
	public class ReviseDocumentActionIdentifier : IActionIdentifier
	{

	}
}
