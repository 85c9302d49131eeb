namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents client response for the AddCommentToTask GET service operation
    /// </summary>
    public class AddCommentToTaskActionGetResponse
    {
    }
}
