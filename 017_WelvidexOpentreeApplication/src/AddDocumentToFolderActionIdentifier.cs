namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action that adds document to folder.
    /// </summary>
    public class AddDocumentToFolderActionIdentifier : IActionIdentifier
    {
    }
}
