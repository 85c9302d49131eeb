using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Context menu entry that continues the user's active tasks on the selected items.
    /// </summary>
    public interface IActiveTaskContextMenuItemViewModel : IViewModel, ICommandContextMenuItem
    {
        ITaskIdentifier TaskIdentifier { get; }
    }
}
