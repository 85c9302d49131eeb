namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a task definition not found fault.
    /// </summary>
    public class TaskDefinitionNotFoundFault
    {
    }
}
