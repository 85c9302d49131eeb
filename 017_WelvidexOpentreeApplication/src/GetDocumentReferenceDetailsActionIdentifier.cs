namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="GetDocumentReferenceDetailsAction"/>.
    /// </summary>
    public class GetDocumentReferenceDetailsActionIdentifier : IActionIdentifier
    {
    }
}
