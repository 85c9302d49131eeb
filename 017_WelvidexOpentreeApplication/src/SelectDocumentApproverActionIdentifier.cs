namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="SelectDocumentApproverAction"/>.
    /// </summary>
    public class SelectDocumentApproverActionIdentifier : IActionIdentifier
    {
    }
}
