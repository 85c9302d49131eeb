namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="ImplementReferencePolicyAction"/>.
    /// </summary>
    public class ImplementReferencePolicyActionIdentifier : IActionIdentifier
    {

    }
}
