namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// This Fault is thrown when an Intent Tree Node cannot be located using the parameters provided
    /// </summary>
    public class FolderTypeIntentTreeNodeNotFoundFault
    {
    }
}
