/*
 * Empty header view model for the referenced-by group, which builds a fresh one on each Header
 * read.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using Application;
    using ExplorerControl.GridView;
    using ExplorerControl.Navigation;
    using Microsoft.AspNetCore.SignalR.Client;

    internal class ReferencedByRibbonGroupHeaderViewModel : AbstractViewModel, IRibbonGroupHeaderViewModel
    {

    }
}
