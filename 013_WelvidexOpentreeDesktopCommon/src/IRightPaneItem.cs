namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// The content of the pane at the right of the application menu.
    /// </summary>
    public interface IRightPaneItem
    {
    }
}
