namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a new workflow not found fault.
    /// </summary>
    public class WorkflowNotFoundFault
    {
    }
}
