namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="EditFolderAction"/>.
    /// </summary>
    public class EditFolderActionIdentifier : IActionIdentifier
    {
    }
}
