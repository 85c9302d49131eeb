namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for the <see cref="VerifyDownloadAction"/>.
	/// </summary>
	public class VerifyDownloadActionIdentifier : IActionIdentifier
	{

	}
}
