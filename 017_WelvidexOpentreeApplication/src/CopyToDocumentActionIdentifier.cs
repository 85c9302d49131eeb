namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="CopyToDocumentAction"/>.
    /// </summary>
    public class CopyToDocumentActionIdentifier : IActionIdentifier
    {
    }
}
