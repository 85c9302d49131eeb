namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="EvaluateReferencePolicyAction"/>.
    /// </summary>
    public class EvaluateReferencePolicyActionIdentifier : IActionIdentifier
    {

    }
}
