/*
 * Provides a ribbon group header view model that adds no members of its own.
 */
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    internal class ClipboardRibbonGroupHeaderViewModel : AbstractViewModel, IRibbonGroupHeaderViewModel
    {
    }
}
