/*
 * Declares a stateless IActionIdentifier whose identity comes entirely from its type.
 */
namespace Welvidex.Opentree.Application
{
	public class DownloadDocumentToClientActionIdentifier : IActionIdentifier
	{

	}
}
