namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="CreateReferenceTasksAction"/>.
    /// </summary>
    public class CreateReferenceTasksActionIdentifier : IActionIdentifier
    {
    }
}
