namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a create from template action identifier.
    /// </summary>
    public class CreateFromTemplateActionIdentifier : IActionIdentifier
    {
    }
}
