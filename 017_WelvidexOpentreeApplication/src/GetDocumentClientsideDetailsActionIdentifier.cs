namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for the <see cref="GetDocumentClientsideDetailsAction"/>.
	/// </summary>
	public class GetDocumentClientsideDetailsActionIdentifier : IActionIdentifier
	{

	}
}
