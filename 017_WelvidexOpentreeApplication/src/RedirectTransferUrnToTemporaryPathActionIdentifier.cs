namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for the <see cref="RedirectTransferUrnToTemporaryPathAction"/>.
	/// </summary>
	public class RedirectTransferUrnToTemporaryPathActionIdentifier : IActionIdentifier
	{

	}
}
