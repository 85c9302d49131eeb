namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for the <see cref="CreateExportTransferItemAction"/>.
	/// </summary>
	public class CreateExportTransferItemActionIdentifier : IActionIdentifier
	{

	}
}
