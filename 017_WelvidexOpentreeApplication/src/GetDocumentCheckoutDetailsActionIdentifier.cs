namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="GetDocumentCheckoutDetailsAction"/>.
    /// </summary>
    public class GetDocumentCheckoutDetailsActionIdentifier : IActionIdentifier
    {

    }
}
