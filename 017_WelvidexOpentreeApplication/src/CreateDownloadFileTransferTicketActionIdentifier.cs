/*
 * Empty IActionIdentifier type; the class itself, not any instance data, distinguishes it.
 */
namespace Welvidex.Opentree.Application
{
	public class CreateDownloadFileTransferTicketActionIdentifier : IActionIdentifier
	{

	}
}
