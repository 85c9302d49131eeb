/*
 * Supplies an empty header view model for the preview tools ribbon group, with no behaviour.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    internal class PreviewToolsRibbonGroupHeaderViewModel : AbstractViewModel, IRibbonGroupHeaderViewModel
    {
        public PreviewToolsRibbonGroupHeaderViewModel() 
        {
        }
    }
}
