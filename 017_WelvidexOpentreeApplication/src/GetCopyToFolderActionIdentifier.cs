namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="GetCopyToFolderAction"/>.
    /// </summary>
    public class GetCopyToFolderActionIdentifier : IActionIdentifier
    {
    }
}
