namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents that some operation failed since the path of the view is broken or invalid.
    /// </summary>
    public class InvalidPathFault
    {
    }
}
