namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A request payload to be sent to the AddCommentToTask POST service operation
    /// </summary>
    public class AddCommentToTaskActionPostRequest
    {
        /// <summary>
        /// Gets or sets the comment to be added to the task
        /// </summary>
        public string Comment { get; set; }
    }
}
