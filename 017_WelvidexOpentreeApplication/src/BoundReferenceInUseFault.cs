namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// The bound reference could not be updated, because it is currently checked out. To update it, first Check In the bound reference.
    /// </summary>
    public class BoundReferenceInUseFault
    {
    }
}
