namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a stage not found fault.
    /// </summary>
    public class StageNotFoundFault
    {
    }
}
