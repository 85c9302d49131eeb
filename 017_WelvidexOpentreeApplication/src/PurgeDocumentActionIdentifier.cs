namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a purge document action identifier.
    /// </summary>
    public class PurgeDocumentActionIdentifier : IActionIdentifier
    {
    }
}
