using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Header of a ribbon group; the group's header view model is only a marker that its template is chosen by.
    /// </summary>
    public interface IRibbonGroupHeaderViewModel : IViewModel
    {
    }
}
