namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a recover document action identifier.
    /// </summary>
    public class RecoverDocumentActionIdentifier : IActionIdentifier
    {
    }
}
