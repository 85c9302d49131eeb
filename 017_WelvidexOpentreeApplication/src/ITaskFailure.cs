namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Marker for a reason a user task failed; UserTaskDto lists them in Failures.
    /// </summary>
    public interface ITaskFailure
    {
    }
}
