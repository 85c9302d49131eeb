/*
 * Service lifecycle states in order: uninitialised, initialising, ready.
 */
namespace Welvidex.Opentree.Application
{
    public enum ServiceStatus
    {
        Uninitialised,
        Initialising,
        Ready
    }
}
