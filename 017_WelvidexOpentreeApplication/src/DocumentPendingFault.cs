namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring due to attempting to perform an action on a document while it
    /// has a task that is currently active.
    /// </summary>
    public class DocumentPendingFault
    {
    }
}
