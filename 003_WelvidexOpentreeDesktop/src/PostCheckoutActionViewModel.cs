/*
 * Carries out the client-side file moves that finish a checkout, then confirms them with the
 * server. Initialise gets the destination, the staged download path and the direct-store flag. It
 * makes room at the destination, moves the staged file into place, and only afterwards posts
 * completion. Errors are logged and rethrown, so a failed move means no confirmation is posted.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Serilog;

namespace Welvidex.Opentree.Desktop;

[IocType(Key = "PostCheckoutActionIdentifier")]
internal class PostCheckoutActionViewModel :
    AbstractViewModel,
    IPostCheckoutActionViewModel {
    private readonly IPostCheckoutActionViewModelAggregateService _ioc;
    private readonly OverviewActionViewModelInput _input;

    public ActionInformation ActionInformation => _input.ActionInformation;

    public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

    public PostCheckoutActionViewModel(
        IPostCheckoutActionViewModelAggregateService ioc,
        OverviewActionViewModelInput input) {
        _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
        _input = input ?? throw new ArgumentNullException(nameof(input));
    }

    public async Task Initialise() {
        OperationStarted();
        try {
            PostCheckoutActionGetResponse response =
                await _ioc.GetPostCheckoutActionUow(
                        new GetPostCheckoutActionUowInput(
                            ActionInformation,
                            ActionTaskItem,
                            _input.Connection,
                            _input.CancellationToken))
                    .Run();

            FileInfo primaryFile = new FileInfo(response.Destination);
            // This applies when the service does not store directly and a file already sits at
            // Destination. A read-only file only has its flag cleared, so the later move can
            // overwrite it. A writable one is kept aside; for example, 'C:\Docs\plan.docx' becomes
            // 'C:\Docs\plan.docx.overwritten', replacing any earlier copy with that name.
            if (!response.IsDirectStore && primaryFile.Exists) {
                if (primaryFile.IsReadOnly) {
                    primaryFile.IsReadOnly = false;
                }
                else {
                    primaryFile.MoveTo(response.Destination + ".overwritten", true);
                }
            }

            // The destination folder is created if missing, and the staged file's read-only flag
            // is cleared, before the file is moved over Destination with overwrite. With direct
            // store, or with a blank DownloadPath, no file is moved.
            if (!response.IsDirectStore && !string.IsNullOrWhiteSpace(response.DownloadPath)) {
                FileInfo stagedFile = new FileInfo(response.DownloadPath);
                if (!primaryFile.Directory!.Exists) {
                    primaryFile.Directory!.Create();
                }

                stagedFile.IsReadOnly = false;
                stagedFile.MoveTo(response.Destination, true);
            }

            await _ioc.PostCheckoutActionUow(
                    new PostCheckoutActionUowInput(
                        ActionInformation,
                        ActionTaskItem,
                        _input.Connection,
                        _input.CancellationToken))
                .Run();
        }
        catch (Exception e) {
            Log.Warning($"{this}: Init failed");
            Log.Error(e.ToString());
            throw;
        }
        finally {
            OperationEnded();
        }
    }

    public Task OnNext() => Task.CompletedTask;
}
