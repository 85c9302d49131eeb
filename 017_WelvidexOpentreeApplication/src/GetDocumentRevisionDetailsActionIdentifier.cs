namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for the <see cref="GetDocumentRevisionDetailsAction"/>.
	/// </summary>
	public class GetDocumentRevisionDetailsActionIdentifier : IActionIdentifier
	{

	}
}
