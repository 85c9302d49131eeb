/*
 * Persistence scopes; UntilDeleted is an alias sharing LocalMachine's value, 2.
 */
namespace Welvidex.Opentree.Desktop.Core
{
    public enum CredentialPersistence : uint
    {
        Session = 1,
        LocalMachine,
        Enterprise,
        UntilDeleted = LocalMachine
    }
}
