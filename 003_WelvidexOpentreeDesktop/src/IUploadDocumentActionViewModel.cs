/*
 * Defines the document upload action in three parts: an aggregate that gives the upload unit of
 * work its core model, a transient aggregate with the messenger and factories for the upload view
 * model, and the public upload view model contract. The summary factories cover five transfer
 * states, namely progress, cancelled, complete, error and pending, alongside a details factory.
 * Three units of work cover get, post and the upload itself.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using System;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocAggregateService]
    internal interface IUploadUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }

    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Transient)]
    internal interface IUploadDocumentActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<FileTransferProgressSummaryViewModelInput, IFileTransferProgressSummaryViewModel>
            CreateFileTransferProgressSummaryViewModel { get; set; }

        Func<FileTransferCancelledSummaryViewModelInput, IFileTransferCancelledSummaryViewModel>
            CreateFileTransferCancelledSummaryViewModel { get; set; }

        Func<FileTransferCompleteSummaryViewModelInput, IFileTransferCompleteSummaryViewModel>
            CreateFileTransferCompleteSummaryViewModel { get; set; }

        Func<FileTransferErrorSummaryViewModelInput, IFileTransferErrorSummaryViewModel>
            CreateFileTransferErrorSummaryViewModel { get; set; }

        Func<FileTransferPendingSummaryViewModelInput, IFileTransferPendingSummaryViewModel>
            CreateFileTransferPendingSummaryViewModel { get; set; }

        Func<FileTransferDetailsViewModelInput, IFileTransferDetailsViewModel>
            CreateFileTransferDetailsViewModel { get; set; }

        Func<GetUploadDocumentActionUowInput, Owned<IGetUploadDocumentActionUow>>
            GetUploadDocumentActionUow { get; set; }

        Func<PostUploadDocumentActionUowInput, Owned<IPostUploadDocumentActionUow>>
            PostUploadDocumentActionUow { get; set; }

        Func<UploadUowInput, Owned<IUploadUow>> UploadUow { get; set; }
    }

    /// <summary>
    /// Extends the overview action contract with a details view model and a cancel command.
    /// </summary>
    public interface IUploadDocumentActionViewModel : IOverviewActionViewModel
    {
        IViewModel Details { get; }

        /// <summary>
        /// Cancel is a WPF command, so views bind both to it and to its can-execute state.
        /// </summary>
        ICommand Cancel { get; }
    }
}
