namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for the <see cref="CreateUploadFileTransferTicketAction"/>.
	/// </summary>
	public class CreateUploadFileTransferTicketActionIdentifier : IActionIdentifier
	{

	}
}
