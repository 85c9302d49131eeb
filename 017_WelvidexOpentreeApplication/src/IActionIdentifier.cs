namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Marker for the type that names a task action; the client picks the action's view model by the identifier's type name.
    /// </summary>
    public interface IActionIdentifier
    {
    }
}
