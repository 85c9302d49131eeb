namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Provides a fault indicating a "not implemented' exception.
    /// </summary>
    public class NotImplementedFault
    {
    }
}
