namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A dependency of the bound reference could not be checked out.
    /// </summary>
    public class BoundReferenceDependencyCannotBeCheckedOutFault : IBoundReferenceFault
    {
    }
}
