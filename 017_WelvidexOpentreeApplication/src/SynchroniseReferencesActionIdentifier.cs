namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="SynchroniseReferencesAction"/>.
    /// </summary>
    public class SynchroniseReferencesActionIdentifier : IActionIdentifier
    {
    }
}
