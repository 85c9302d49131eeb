namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a wait for document review response action identifier.
    /// </summary>
    public class WaitForDocumentReviewResponseActionIdentifier : IActionIdentifier
    {
    }
}
