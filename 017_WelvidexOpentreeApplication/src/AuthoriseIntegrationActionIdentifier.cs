namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="AuthoriseIntegrationAction"/>.
    /// </summary>
    public class AuthoriseIntegrationActionIdentifier : IActionIdentifier
    {

    }
}
