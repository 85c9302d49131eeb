namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a delete folder action identifier.
    /// </summary>
    public class DeleteFolderActionIdentifier : IActionIdentifier
    {
    }
}
