using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// An entry of a context menu, with its sub-entries.
    /// </summary>
    public interface IContextMenuItem : IViewModel
    {
        System.Windows.Input.ICommand Run { get; set; }

        string Name { get; set; }

        IList<IContextMenuItem> Actions { get; }
    }
}
