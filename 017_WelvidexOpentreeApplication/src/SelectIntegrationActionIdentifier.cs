namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="SelectIntegrationAction"/>.
    /// </summary>
    public class SelectIntegrationActionIdentifier : IActionIdentifier
    {

    }
}
