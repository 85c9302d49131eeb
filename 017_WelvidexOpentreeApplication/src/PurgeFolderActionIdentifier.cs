namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a purge folder action identifier.
    /// </summary>
    public class PurgeFolderActionIdentifier : IActionIdentifier
    {
    }
}
