namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Provides information about a fault caused by a denied operation.
    /// </summary>
    public class OperationDeniedFault
    {
    }
}
