using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// The entries of the ribbon's application menu and the pane beside them.
    /// </summary>
    public interface IApplicationMenu
    {
        ObservableCollection<IAppicationMenuItem> MenuItems { get; }

        IRightPaneItem RightPaneContent { get; set; }

        Task SetFocus();
    }
}
