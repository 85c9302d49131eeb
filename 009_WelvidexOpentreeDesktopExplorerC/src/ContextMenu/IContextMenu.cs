namespace Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu
{
  /// <summary>
  /// Interface IContextMenu.
  /// </summary>
  public interface IContextMenu
  {
    /// <summary>
    /// Reports whether the context menu is valid. It is only valid when it contains at least one command/verb to show in the ui.
    /// </summary>
    /// <returns>True if the menu is valid, false if not.</returns>
    bool IsValid();
  }
}
