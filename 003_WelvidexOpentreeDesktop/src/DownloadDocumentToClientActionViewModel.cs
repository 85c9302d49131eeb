/*
 * Drives one download-to-client action for a task item. Initialise builds the transfer details on
 * the dispatcher with a pending summary, then asks the server for the local path and transfer
 * ticket, and hands off to Download. Download fetches the file into the expanded local path and
 * feeds progress into the progress summary. It then reports the outcome through CompletedImpl,
 * FaultedImpl or CancelImpl, each of which swaps the summary shown in Details and posts true or
 * false to the server. Two token sources let the view model cancel its own work while still
 * honouring the caller's token.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.WebApi;
using Serilog;

namespace Welvidex.Opentree.Desktop;

/// <summary>
/// Details exposes the current IFileTransferDetailsViewModel. Its Summary property is replaced as
/// the transfer moves from pending, to progress, to a final state.
/// </summary>
[IocType(Key = "DownloadDocumentToClientActionIdentifier")]
internal class DownloadDocumentToClientActionViewModel :
    AbstractViewModel,
    IDownloadDocumentToClientActionViewModel {
    private readonly IDownloadDocumentToClientActionViewModelAggregateService _ioc;
    private readonly OverviewActionViewModelInput _input;

    public ActionInformation ActionInformation => _input.ActionInformation;

    public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

    /// <summary>
    /// The setter casts to IFileTransferDetailsViewModel, so assigning any other IViewModel throws
    /// InvalidCastException. It raises the change notification so that a bound view picks up the
    /// new details.
    /// </summary>
    public IViewModel Details {
        get => _detailsViewModel;
        private set {
            _detailsViewModel = (IFileTransferDetailsViewModel)value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Cancelling this source alone cancels the combined token without affecting the caller's
    /// token.
    /// </summary>
    private readonly CancellationTokenSource _viewModelCancellationTokenSource;
    /// <summary>
    /// Linked to both this view model's source and the input token, so it is cancelled when either
    /// one is. The dispatcher calls and the download use it, while the server get and post calls
    /// use only the input token.
    /// </summary>
    private readonly CancellationTokenSource _combinedTokenSource;
    private IFileTransferDetailsViewModel _detailsViewModel;
    private IFileTransferProgressSummaryViewModel _progressSummaryViewModel;

    public DownloadDocumentToClientActionViewModel(
        IDownloadDocumentToClientActionViewModelAggregateService ioc,
        OverviewActionViewModelInput input) {
        _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
        _input = input ?? throw new ArgumentNullException(nameof(input));

        _viewModelCancellationTokenSource = new CancellationTokenSource();
        _combinedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(
            _viewModelCancellationTokenSource.Token,
            _input.CancellationToken);
    }

    /// <summary>
    /// OperationStarted and OperationEnded are paired through try/finally, so the end is signalled
    /// even when a handler below rethrows.
    /// </summary>
    public async Task Initialise() {
        OperationStarted();
        try {
            try {
                Log.Debug($"{this}: Get download details");
                // The view models are created through the dispatcher rather than on the calling
                // thread. The filename starts empty and the start time is provisional until the
                // server reply arrives, and a pending summary is shown meanwhile.
                await _dispatcherProvider!.InvokeAsync(
                    () => {
                        _progressSummaryViewModel = _ioc.CreateFileTransferProgressSummaryViewModel(new FileTransferProgressSummaryViewModelInput());
                            
                        _detailsViewModel = _ioc.CreateFileTransferDetailsViewModel(
                            new FileTransferDetailsViewModelInput(
                                string.Empty,
                                DateTime.Now));

                        _detailsViewModel.Summary = _ioc.CreateFileTransferPendingSummaryViewModel(new FileTransferPendingSummaryViewModelInput());

                        Details = _detailsViewModel;
                    },
                    _combinedTokenSource.Token);

                // Asks the server for the local path and transfer ticket. This call follows only
                // the caller's token, not the view model's own source.
                DownloadDocumentToClientActionGetResponse getActionResponse =
                    await _ioc.GetDownloadDocumentToClientActionUow(
                        new GetDownloadDocumentToClientActionUowInput(
                            ActionInformation,
                            ActionTaskItem,
                            _input.Connection,
                            _input.CancellationToken))
                        .Run();

                Log.Debug($"{this}: Setup transfer summary");

                // Only the file name part of the unexpanded LocalPath is shown; for example,
                // '%TEMP%\report.docx' shows as 'report.docx'. The start time is reset to when the
                // download actually begins.
                _detailsViewModel.Filename = Path.GetFileName(getActionResponse.LocalPath);
                _detailsViewModel.StartTime = DateTime.Now;
                // Switching the summary to the progress view model created earlier lets the
                // progress callback in Download show through Details.
                _detailsViewModel.Summary = _progressSummaryViewModel;

                Download(getActionResponse);
            }
            catch (WebApiFaultException fault) {
                Log.Warning($"{this}: An error occurred whilst downloading");
                Log.Error(fault.ToString());
                await FaultedImpl(fault);
            }
            catch (OperationCanceledException oce) {
                Log.Debug($"{this}: Download was cancelled");
                await CancelImpl();
            }
            catch (Exception e) {
                Log.Warning($"{this}: An error occurred whilst downloading");
                Log.Error(e.ToString());
                await FaultedImpl(e);
            }
        }
        finally {
            OperationEnded();
        }
    }

    private async Task Download(DownloadDocumentToClientActionGetResponse getActionResponse) {
        OperationStarted();
        try {
            try {
                Log.Debug($"{this}: Begin download");
                // Environment variables in LocalPath are expanded here, so '%TEMP%\report.docx'
                // resolves to the user's temp folder. The progress callback writes each reported
                // value straight to the progress summary.
                await _ioc.DownloadUow(
                        new DownloadUowInput(
                            Environment.ExpandEnvironmentVariables(getActionResponse.LocalPath),
                            getActionResponse.FileTransferTicketId,
                            p => {
                                _progressSummaryViewModel.Progress = p;
                            },
                            _input.Connection,
                            _combinedTokenSource.Token))
                    .Run();

                Log.Debug($"{this}: Download Complete");
                // CompletedImpl rethrows its own failures, so they land in the handlers below. A
                // failed success post therefore leads to FaultedImpl, or to CancelImpl for a
                // cancellation, and a false outcome is posted as well.
                await CompletedImpl();
            }
            catch (WebApiFaultException fault) {
                Log.Warning($"{this}: An error occurred whilst downloading");
                Log.Error(fault.ToString());
                await FaultedImpl(fault);
            }
            catch (OperationCanceledException oce) {
                Log.Debug($"{this}: Download was cancelled");
                await CancelImpl();
            }
            catch (Exception e) {
                Log.Warning($"{this}: An error occurred whilst downloading");
                Log.Error(e.ToString());
                await FaultedImpl(e);
            }
        }
        finally {
            OperationEnded();
        }
    }

    /// <summary>
    /// Shows the complete summary, then posts true to the server. Any error is logged and rethrown
    /// to the caller's handlers.
    /// </summary>
    private async Task CompletedImpl() {
        try {
            Log.Debug($"{this}: Set complete summary");

            _detailsViewModel.Summary =
                await _dispatcherProvider!.InvokeAsync(
                    () => _ioc.CreateFileTransferCompleteSummaryViewModel(new FileTransferCompleteSummaryViewModelInput()),
                    _combinedTokenSource.Token);

            Log.Debug($"{this}: Post download: true");
            await _ioc.PostDownloadDocumentToClientActionUow(
                new PostDownloadDocumentToClientActionUowInput(
                    ActionInformation,
                    ActionTaskItem,
                    true,
                    _input.Connection,
                    _input.CancellationToken))
                .Run();
        }
        catch (Exception e) {
            Log.Warning($"{this}: Completed failed");
            Log.Error(e.ToString());
            throw;
        }
    }

    /// <summary>
    /// Null is refused up front; otherwise the error summary is shown and false is posted. An
    /// exception here is logged and rethrown, and because this runs inside the caller's catch
    /// block, that exception leaves Initialise or Download.
    /// </summary>
    private async Task FaultedImpl(Exception faultException) {
        if (faultException is null) {
            throw new ArgumentNullException(nameof(faultException));
        }

        try {
            Log.Debug($"{this}: Set fault summary");

            _detailsViewModel.Summary =
                await _dispatcherProvider!.InvokeAsync(
                    () => _ioc.CreateFileTransferErrorSummaryViewModel(new FileTransferErrorSummaryViewModelInput()),
                    _combinedTokenSource.Token);

            Log.Debug($"{this}: Post download: false");
            await _ioc.PostDownloadDocumentToClientActionUow(
                new PostDownloadDocumentToClientActionUowInput(
                    ActionInformation,
                    ActionTaskItem,
                    false,
                    _input.Connection,
                    _input.CancellationToken))
                .Run();
        }
        catch (Exception e) {
            Log.Warning($"{this}: Faulted failed");
            Log.Error(e.ToString());
            throw;
        }
    }

    private async Task CancelImpl() {
        try {
            Log.Debug($"{this}: Set cancel summary");

            _detailsViewModel.Summary =
                await _dispatcherProvider!.InvokeAsync(
                    () => _ioc.CreateFileTransferCancelledSummaryViewModel(new FileTransferCancelledSummaryViewModelInput()),
                    CancellationToken.None);

            Log.Debug($"{this}: Cancel token");
            // Cancelling the combined source stops any other work still tied to it, such as a
            // dispatcher call or the transfer.
            _combinedTokenSource.Cancel();

            Log.Debug($"{this}: Post download: false");
            // The post also uses CancellationToken.None, so the false outcome reaches the server
            // even when the caller's token has been cancelled.
            await _ioc.PostDownloadDocumentToClientActionUow(
                new PostDownloadDocumentToClientActionUowInput(
                    ActionInformation,
                    ActionTaskItem,
                    false,
                    _input.Connection,
                    CancellationToken.None))
                .Run();
        }
        catch (Exception e) {
            Log.Warning($"{this}: Cancel failed");
            Log.Error(e.ToString());
            throw;
        }
    }

    /// <summary>
    /// OnNext does nothing and completes immediately.
    /// </summary>
    public Task OnNext() => Task.CompletedTask;
}
