namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="OpenDocumentAction"/>.
    /// </summary>
    public class OpenDocumentActionIdentifier : IActionIdentifier
    {

    }
}
