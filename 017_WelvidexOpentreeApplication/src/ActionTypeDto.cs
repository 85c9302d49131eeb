/*
 * Action kinds: automated on the server, or interactive or automated on the client.
 */
namespace Welvidex.Opentree.Application
{
    public enum ActionTypeDto
    {
        ServerAutomated,
        ClientInteractive,
        ClientAutomated
    }
}
