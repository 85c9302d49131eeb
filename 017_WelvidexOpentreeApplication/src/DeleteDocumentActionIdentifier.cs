namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a delete document action identifier.
    /// </summary>
    public class DeleteDocumentActionIdentifier : IActionIdentifier
    {
    }
}
