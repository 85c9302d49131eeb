namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A task failure found when the task's start is validated.
    /// </summary>
    public interface ITaskValidationFailure : ITaskFailure
    {
    }
}
