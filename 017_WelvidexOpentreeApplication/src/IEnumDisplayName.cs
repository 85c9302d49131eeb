namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Marker for an enum value paired with its display name, so values of mixed enum types share one list.
    /// </summary>
    public interface IEnumDisplayName
    {
    }
}
