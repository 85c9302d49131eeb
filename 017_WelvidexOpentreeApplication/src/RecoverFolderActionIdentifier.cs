namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a recover folder action identifier.
    /// </summary>
    public class RecoverFolderActionIdentifier : IActionIdentifier
    {
    }
}
