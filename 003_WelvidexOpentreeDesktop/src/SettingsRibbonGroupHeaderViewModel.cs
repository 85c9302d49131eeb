using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Properties;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Stateless header for the settings group.
    /// </summary>
    internal class SettingsRibbonGroupHeaderViewModel : AbstractViewModel, IRibbonGroupHeaderViewModel
    {
        public SettingsRibbonGroupHeaderViewModel() 
        {
        }
    }
}
