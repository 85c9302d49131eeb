namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for a <see cref="AddCommentToTaskAction"/>.
    /// </summary>
    public class AddCommentToTaskActionIdentifier : IActionIdentifier
    {
    }
}
