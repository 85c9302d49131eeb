/*
 * Declares the tools ribbon tab view model, exposing fullscreen content, an enabled flag and
 * asynchronous initialisation by view id, and its aggregate service with the messenger and
 * factories for the PDF edit, illustrations and text ribbon groups and the review workflow group.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Autofac.Extras.Bootstrap;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl;
using Welvidex.Opentree.Desktop.PdfTron;

namespace Welvidex.Opentree.Desktop
{
    public interface IToolsRibbonTabViewModel : IRibbonTabViewModel
    {
        IDisplayFullscreenViewModel FullscreenContent { get; }

        bool IsEnabled { get; }

        Task Initialise(Guid viewId);
    }

    /// <summary>
    /// No instance scope is given here, so the attribute's default applies.
    /// </summary>
    [IocAggregateService]
    internal interface IToolsRibbonTabViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<PdfEditRibbonGroupViewModelInput, IPdfEditRibbonGroupViewModel> CreatePDFEditGroupViewModel { get; set; }

        Func<PdfIllustrationsRibbonGroupViewModelInput, IPdfIllustrationsRibbonGroupViewModel> CreatePDFIllustrationsGroupViewModel { get; set; }

        Func<PdfTextRibbonGroupViewModelInput, IPdfTextRibbonGroupViewModel> CreatePDFTextGroupViewModel { get; set; }

        Func<ReviewWorkflowRibbonGroupViewModelInput, IReviewWorkflowRibbonGroupViewModel> CreateReviewWorkflowGroupViewModel { get; set; }
    }
}
