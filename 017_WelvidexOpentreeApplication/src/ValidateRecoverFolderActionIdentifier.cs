namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a validate recover folder action identifier.
    /// </summary>
    public class ValidateRecoverFolderActionIdentifier : IActionIdentifier
    {
    }
}
