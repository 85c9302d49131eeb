namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="ValidateIntegrationTokenAction"/>.
    /// </summary>
    public class ValidateIntegrationTokenActionIdentifier : IActionIdentifier
    {

    }
}
