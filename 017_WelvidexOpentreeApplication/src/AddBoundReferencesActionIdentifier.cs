namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="AddBoundReferencesAction"/>.
    /// </summary>
    public class AddBoundReferencesActionIdentifier : IActionIdentifier
    {

    }
}
