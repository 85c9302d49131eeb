namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Marker for the side panel a view shows; the type alone names the panel.
    /// </summary>
    public interface ISidePanelIdentifier
    {
    }
}
