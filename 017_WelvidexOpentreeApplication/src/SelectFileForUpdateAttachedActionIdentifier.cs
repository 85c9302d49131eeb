namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for the <see cref="SelectFileForUpdateAttachedAction"/>.
	/// </summary>
	public class SelectFileForUpdateAttachedActionIdentifier : IActionIdentifier
	{

	}
}
