namespace Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu
{
  using System;
  using System.Threading.Tasks;

  /// <summary>
  /// Interface IContextMenuProvider.
  /// </summary>
  public interface IContextMenuProvider
  {
    /// <summary>
    /// Gets the grid view menu.
    /// </summary>
    /// <param name="closeContextMenu">A delegate that allows the context menu to tell the view to close.</param>
    /// <returns>A task that, when complete, yields the new context menu object.</returns>
    Task<IContextMenu> GetGridViewMenu(Action closeContextMenu);

    /// <summary>
    /// Get the context menu to use for the Navigation panel.
    /// </summary>
    /// <param name="closeContextMenu">A delegate that allows the context menu to tell the view to close.</param>
    /// <param name="dataContext">The currently selected folder.</param>
    /// <returns>The context menu to show.</returns>
    IContextMenu GetNavigationMenu(
      Action closeContextMenu,
      object dataContext);

    /// <summary>
    /// Get the context menu to use for the Search Navigation panel.
    /// </summary>
    /// <param name="dataContext">The currently selected search results category.</param>
    /// <returns>The context menu to show.</returns>
    IContextMenu GetSearchNavigationMenu(object dataContext);
  }
}
