namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a Task Action Combination Mismatch fault.
    /// </summary>
    public class TaskActionMismatchFault
    {
    }
}
