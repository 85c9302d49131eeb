namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="UnlockDocumentAction"/>.
    /// </summary>
    public class UnlockDocumentActionIdentifier : IActionIdentifier
    {

    }
}
