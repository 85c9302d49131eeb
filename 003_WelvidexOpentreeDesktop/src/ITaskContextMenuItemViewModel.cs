using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Context menu entry that starts a viable task on its items.
    /// </summary>
    public interface ITaskContextMenuItemViewModel : IViewModel, ITaskContextMenuItem, ICommandContextMenuItem
    {
    }
}
