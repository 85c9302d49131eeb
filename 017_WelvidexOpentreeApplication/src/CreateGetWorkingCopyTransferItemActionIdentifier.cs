namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for the <see cref="CreateGetWorkingCopyTransferItemAction"/>.
	/// </summary>
	public class CreateGetWorkingCopyTransferItemActionIdentifier : IActionIdentifier
	{

	}
}
