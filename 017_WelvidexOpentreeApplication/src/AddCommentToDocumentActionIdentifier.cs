namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action that adds a comment to a document.
    /// </summary>
    public class AddCommentToDocumentActionIdentifier : IActionIdentifier
    {
    }
}
