using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Context menu entry that runs a command of the client itself, such as copy or paste.
    /// </summary>
    public interface ICommandContextMenuItemViewModel : IViewModel, ICommandContextMenuItem
    {
        object Identifier { get; }
    }
}
