namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for the <see cref="UpdateDocumentAttachedPropertyAction"/>.
	/// </summary>
	public class UpdateDocumentAttachedPropertyActionIdentifier : IActionIdentifier
	{

	}
}
