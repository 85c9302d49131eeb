/*
 * Empty header view model; the search group creates a new one on every Header read.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    using ExplorerControl.GridView;
    using ExplorerControl.Navigation;
    using Nito.AsyncEx;

    internal class SearchRibbonGroupHeaderViewModel : AbstractViewModel, IRibbonGroupHeaderViewModel
    {
    }
}
