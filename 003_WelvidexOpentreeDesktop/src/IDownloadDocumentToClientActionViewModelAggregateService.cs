using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;
using System;
using Serilog;
using Welvidex.Opentree.Desktop.Common;
using Polly;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Bundle of dependencies for the download-to-client action. A fresh instance per aggregate
    /// means each action view model gets its own factories and messenger reference. The Uow
    /// factories return Owned instances, so the caller must dispose each one after its request to
    /// release the unit of work and its dependencies; the summary factories return plain view
    /// models that the caller keeps.
    /// </summary>
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.NewInstancePerAggregate)]
    interface IDownloadDocumentToClientActionViewModelAggregateService
    {
        /// <summary>
        /// The messenger used for the Add/Remove Feature items messages.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// Create a view model for the file transfer progress summary with this pending summary.
        /// </summary>
        Func<FileTransferProgressSummaryViewModelInput, IFileTransferProgressSummaryViewModel> CreateFileTransferProgressSummaryViewModel { get; set; }

        /// <summary>
        /// Create a view model for the file transfer cancelled summary with this pending summary.
        /// </summary>
        Func<FileTransferCancelledSummaryViewModelInput, IFileTransferCancelledSummaryViewModel> CreateFileTransferCancelledSummaryViewModel { get; set; }

        /// <summary>
        /// Create a view model for the file transfer complete summary with this pending summary.
        /// </summary>
        Func<FileTransferCompleteSummaryViewModelInput, IFileTransferCompleteSummaryViewModel> CreateFileTransferCompleteSummaryViewModel { get; set; }

        /// <summary>
        /// Create a view model for the file transfer error summary with this pending summary.
        /// </summary>
        Func<FileTransferErrorSummaryViewModelInput, IFileTransferErrorSummaryViewModel> CreateFileTransferErrorSummaryViewModel { get; set; }

        /// <summary>
        /// Create a view model for the file transfer pending summary with this pending summary.
        /// </summary>
        Func<FileTransferPendingSummaryViewModelInput, IFileTransferPendingSummaryViewModel> CreateFileTransferPendingSummaryViewModel { get; set; }


        /// <summary>
        /// Create a view model for the file transfer details with this pending summary.
        /// </summary>
        Func<FileTransferDetailsViewModelInput, IFileTransferDetailsViewModel> CreateFileTransferDetailsViewModel { get; set; }

        /// <summary>
        /// Create a Uow for the download document to client get.
        /// </summary>
        Func<GetDownloadDocumentToClientActionUowInput, Owned<IGetDownloadDocumentToClientActionUow>> GetDownloadDocumentToClientActionUow { get; set; }

        /// <summary>
        /// Create a Uow for the download document to client post.
        /// </summary>
        Func<PostDownloadDocumentToClientActionUowInput, Owned<IPostDownloadDocumentToClientActionUow>> PostDownloadDocumentToClientActionUow { get; set; }

        /// <summary>
        /// Create a Uow for the file download.
        /// </summary>
        Func<DownloadUowInput, Owned<IDownloadUow>> DownloadUow { get; set; }
    }
}
