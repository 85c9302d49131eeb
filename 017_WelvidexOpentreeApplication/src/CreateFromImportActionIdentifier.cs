namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a create from import action identifier.
    /// </summary>
    public class CreateFromImportActionIdentifier : IActionIdentifier
    {
    }
}
