namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="LockDocumentAction"/>.
    /// </summary>
    public class LockDocumentActionIdentifier : IActionIdentifier
    {

    }
}
