namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a task definition/user not assigned to role fault.
    /// </summary>
    public class TaskDefinitionNotAssignedFault
    {
    }
}
