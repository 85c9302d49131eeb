namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for the <see cref="PostGetWorkingCopyAction"/>.
	/// </summary>
	public class PostGetWorkingCopyActionIdentifier : IActionIdentifier
	{

	}
}
