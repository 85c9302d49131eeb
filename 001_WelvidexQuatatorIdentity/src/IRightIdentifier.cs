namespace Welvidex.Opentree.Identity
{
    /// <summary>
    /// Marker for the type that identifies a right; RightDto carries it so the client can tell
    /// rights apart by the identifier's type.
    /// </summary>
    public interface IRightIdentifier
    {
    }
}
