/*
 * Declares a disposable history view model shown in the side panel and initialised asynchronously.
 * Its aggregate holds the messenger, a factory for the document history view model and a factory
 * for the unit that fetches document history.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;
using Serilog;
using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.NewInstancePerAggregate)]
    interface IHistoryViewModelAggregateService
    {
        /// <summary>
        /// The messenger for issuing MVVM messages.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// Returns the view model itself, while the unit below comes wrapped in Owned.
        /// </summary>
        Func<DocumentHistoryViewModelInput, IDocumentHistoryViewModel> CreateDocumentHistoryViewModel { get; set; }
        Func<GetDocumentHistoryUowInput, Owned<IGetDocumentHistoryUow>> GetDocumentHistoryUow { get; set; }
    }

    public interface IHistoryViewModel : IDisplayInSidePanelViewModel, IViewModel, System.IDisposable
    {
        Task Initialise();
    }
}
