namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a task definition role already allowed fault.
    /// </summary>
    public class TaskDefinitionRoleAlreadyAllowedFault
    {
    }
}
