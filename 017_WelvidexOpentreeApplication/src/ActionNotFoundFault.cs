namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents an action not found fault.
    /// </summary>
    public class ActionNotFoundFault
    {
    }
}
