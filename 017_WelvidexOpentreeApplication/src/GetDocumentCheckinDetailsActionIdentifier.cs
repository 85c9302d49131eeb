namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="GetDocumentCheckinDetailsAction"/>.
    /// </summary>
    public class GetDocumentCheckinDetailsActionIdentifier : IActionIdentifier
    {

    }
}
