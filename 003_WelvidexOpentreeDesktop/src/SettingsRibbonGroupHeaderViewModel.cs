/*
 * Supplies an empty header view model for the settings ribbon group.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    internal class SettingsRibbonGroupHeaderViewModel : AbstractViewModel, IRibbonGroupHeaderViewModel
    {
        public SettingsRibbonGroupHeaderViewModel() 
        {
        }
    }
}
