namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="ReviewDocumentAction"/>.
    /// </summary>
    public class ReviewDocumentActionIdentifier : IActionIdentifier
    {
    }
}
