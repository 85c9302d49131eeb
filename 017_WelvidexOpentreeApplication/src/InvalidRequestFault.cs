namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A fault that indicates that a request was invalid.
    /// </summary>
    public class InvalidRequestFault
    {
    }
}
