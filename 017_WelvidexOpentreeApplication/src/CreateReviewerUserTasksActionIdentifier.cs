namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="CreateReviewerUserTasksAction"/>.
    /// </summary>
    public class CreateReviewerUserTasksActionIdentifier : IActionIdentifier
    {
    }
}
