namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents an unknown task action fault.
    /// </summary>
    public class UnknownActionFault
    {
    }
}
