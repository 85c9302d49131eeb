namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="AddDocumentsToTaskAction"/>.
    /// </summary>
    public class AddDocumentsToTaskActionIdentifier : IActionIdentifier
    {
    }
}
