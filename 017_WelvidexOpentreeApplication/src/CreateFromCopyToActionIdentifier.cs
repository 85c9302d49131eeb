namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a create from copy to action identifier.
    /// </summary>
    public class CreateFromCopyToActionIdentifier : IActionIdentifier
    {
    }
}
