namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A fault that is raised when the sequence definition for an operation cannot be found
    /// </summary>
    public class SequenceDefinitionNotFoundFault
    {
    }
}
