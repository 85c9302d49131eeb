namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for the <see cref="CopyAttachedDocumentAction"/>.
	/// </summary>
	public class CopyAttachedDocumentActionIdentifier : IActionIdentifier
	{

	}
}
