namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a validate delete document action identifier.
    /// </summary>
    public class ValidateDeleteDocumentActionIdentifier : IActionIdentifier
    {
    }
}
