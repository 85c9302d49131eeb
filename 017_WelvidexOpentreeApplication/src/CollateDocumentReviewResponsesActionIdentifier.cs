namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="CollateDocumentReviewResponsesAction"/>.
    /// </summary>
    public class CollateDocumentReviewResponsesActionIdentifier : IActionIdentifier
    {
    }
}
