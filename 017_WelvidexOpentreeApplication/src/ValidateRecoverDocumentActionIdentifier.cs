namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a validate recover document action identifier.
    /// </summary>
    public class ValidateRecoverDocumentActionIdentifier : IActionIdentifier
    {
    }
}
