// Stand-in for ControlzEx's PopupEx, which no registry serves here: the parts use only the members
// it has from WPF's own Popup.
using System.Windows.Controls.Primitives;

namespace ControlzEx
{
    public class PopupEx : Popup
    {
    }
}
