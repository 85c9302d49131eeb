namespace Welvidex.Opentree.Application
{
	/// <summary>
	/// Represents an action identifier for reviewing comments.
	/// </summary>
	public class ReviewCommentsActionIdentifier : IActionIdentifier
	{

	}
}
