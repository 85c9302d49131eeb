/*
 * Enums for a process's run state and its unhealthy-response policy.
 */
namespace Welvidex.Opentree
{
    public enum ProcessState
    {
        Started,
        Stopped
    }

    public enum ProcessUnhealthyPolicy
    {
        None,
        Stop,
        Restart
    }
}
