namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for the <see cref="GetDocumentFilesForImportAction"/>.
	/// </summary>
	public class GetDocumentFilesForImportActionIdentifier : IActionIdentifier
	{

	}
}
