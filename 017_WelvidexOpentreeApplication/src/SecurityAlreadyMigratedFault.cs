namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Fault sent when a request is made to migrate the security, but it has already been migrated
    /// </summary>
    public class SecurityAlreadyMigratedFault
    {
    }
}
