namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Marker for a fault that BoundReferenceValidationFailureFault can carry as its cause.
    /// </summary>
    public interface IBoundReferenceFault
    {
    }
}
