/*
 * Declares the view ribbon tab: an enabled flag and an async Initialise that takes the right side
 * panel identifier and a view id. Also declares an aggregate with the messenger and factories for
 * the pane, preview tools, settings and current view ribbon groups.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;
using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    #region Interface

    public interface IViewRibbonTabViewModel : IRibbonTabViewModel
    {
        bool IsEnabled { get; }
        Task Initialise(ISidePanelIdentifier rightPanelIdentifier, Guid viewId);
    }

    #endregion

    #region Aggregate

    [IocAggregateService]
    internal interface IViewRibbonTabViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<PaneRibbonGroupViewModelInput, IPaneRibbonGroupViewModel> CreatePaneGroupViewModel { get; set; }

        /// <summary>
        /// The preview tools group factory is named CreateNavigateViewModel, so callers use that
        /// name rather than the group's type name.
        /// </summary>
        Func<PreviewToolsRibbonGroupViewModelInput, IPreviewToolsRibbonGroupViewModel> CreateNavigateViewModel { get; set; }

        Func<SettingsRibbonGroupViewModelInput, ISettingsRibbonGroupViewModel> CreateSettingsGroupViewModel { get; set; }

        Func<CurrentViewRibbonGroupViewModelInput, ICurrentViewRibbonGroupViewModel> CreateCurrentViewGroupViewModel { get; set; }
    }

    #endregion
}
