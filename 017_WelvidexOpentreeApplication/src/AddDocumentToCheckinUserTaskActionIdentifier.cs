namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="AddDocumentToCheckinUserTaskAction"/>.
    /// </summary>
    public class AddDocumentToCheckinUserTaskActionIdentifier : IActionIdentifier
    {

    }
}
