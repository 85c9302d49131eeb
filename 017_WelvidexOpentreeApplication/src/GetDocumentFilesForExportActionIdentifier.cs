namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for the <see cref="GetDocumentFilesForExportAction"/>.
	/// </summary>
	public class GetDocumentFilesForExportActionIdentifier : IActionIdentifier
	{

	}
}
