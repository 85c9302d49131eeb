namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a workflow name already in use fault.
    /// </summary>
    public class WorkflowNameAlreadyInUseFault
    {
    }
}
