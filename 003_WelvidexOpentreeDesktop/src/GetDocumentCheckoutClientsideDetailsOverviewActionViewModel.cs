/*
 * Gathers local file facts for each document in a checkout and sends them back to the server.
 * Initialise fetches the document list and builds one DocumentClientsideStateDto per document with
 * its ids. When the file is on disk, it fills in existence, the read-only flag, length, last write
 * time, signature and writeability, then posts the whole list. Failures after OperationStarted are
 * logged and swallowed, so Initialise does not rethrow them, and the post is skipped if an earlier
 * step fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Serilog;

namespace Welvidex.Opentree.Desktop;

[IocType(Key = "GetDocumentCheckoutClientsideDetailsActionIdentifier")]
internal class GetDocumentCheckoutClientsideDetailsOverviewActionViewModel :
    AbstractViewModel,
    IGetDocumentCheckoutClientsideDetailsOverviewActionViewModel {
    private readonly IPreCheckoutOverviewActionViewModelAggregateService _ioc;
    private readonly OverviewActionViewModelInput _input;

    public ActionInformation ActionInformation => _input.ActionInformation;

    public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

    public GetDocumentCheckoutClientsideDetailsOverviewActionViewModel(
        IPreCheckoutOverviewActionViewModelAggregateService ioc,
        OverviewActionViewModelInput input) {
        _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
        _input = input ?? throw new ArgumentNullException(nameof(input));
    }

    public async Task Initialise() {
        OperationStarted();
        try {
            GetDocumentCheckoutClientsideDetailsActionResponse getActionResponse =
                await _ioc.GetDocumentCheckoutClientsideDetailsActionUow(
                        new GetDocumentCheckoutClientsideDetailsActionUowInput(
                            ActionInformation,
                            ActionTaskItem,
                            _input.Connection,
                            _input.CancellationToken))
                    .Run();

            List<DocumentClientsideStateDto> files = new List<DocumentClientsideStateDto>();

            // Every document yields one entry whether its file exists or not, so the posted list
            // has the same count as response.Documents. An empty document list still results in a
            // post with no entries.
            foreach (CheckoutClientsideDocumentDetailDto document in getActionResponse.Documents) {
                Log.Debug($"{this}: Getting file info for '{document.Path}'");
                FileInfo fileInfo = new FileInfo(PathHelper.GetUniversalPath(document.Path));
                DocumentClientsideStateDto documentClientsideState = new DocumentClientsideStateDto {
                    InstanceId = document.InstanceId,
                    DocumentId = document.DocumentId,
                };

                // For a missing file only InstanceId and DocumentId are set, leaving the other
                // fields at their defaults.
                if (fileInfo.Exists) {
                    documentClientsideState.Exists = true;
                    documentClientsideState.IsReadOnly = fileInfo.IsReadOnly;
                    documentClientsideState.FileLength = fileInfo.Length;
                    documentClientsideState.FileLastWriteTimeUtc = fileInfo.LastWriteTimeUtc;
                    // An IOException while computing the signature is logged and leaves Signature
                    // unset, so one unreadable file does not stop the loop. Other exception types
                    // go to the outer catch and end the whole run.
                    try {
                        documentClientsideState.Signature = fileInfo.GetSignature();
                    }
                    catch (IOException e) {
                        Log.Warning($"{this}: Failed to get signature for '{fileInfo.FullName}'");
                        Log.Error(e.ToString());
                    }

                    // The read-only flag is cleared so the writeability probe tests access rather
                    // than the attribute. The finally restores the original flag even if the probe
                    // throws; IsReadOnly was already recorded above, before the change.
                    bool wasReadOnly = fileInfo.IsReadOnly;
                    fileInfo.IsReadOnly = false;
                    try {
                        documentClientsideState.IsFileWriteable = fileInfo.IsFileWriteable();
                    }
                    finally {
                        fileInfo.IsReadOnly = wasReadOnly;
                    }

                    // The signature is taken again after the flag has been restored. If this
                    // attempt fails, the value from the first attempt is kept.
                    try {
                        documentClientsideState.Signature = fileInfo.GetSignature();
                    }
                    catch (IOException e) {
                        Log.Warning($"{this}: Failed to get signature for '{fileInfo.FullName}'");
                        Log.Error(e.ToString());
                    }
                } else {
                    Log.Warning($"{this}: '{fileInfo.FullName}' does not exist");
                }
                files.Add(documentClientsideState);
            }

            // Posted only once all documents are processed; an exception anywhere in the loop
            // skips the post entirely.
            await _ioc.PostGetDocumentCheckoutClientsideDetailsUow(
                    new PostGetDocumentCheckoutClientsideDetailsActionUowInput(
                        files,
                        ActionInformation,
                        ActionTaskItem,
                        _input.Connection,
                        _input.CancellationToken))
                .Run();
        }
        catch (Exception e) {
            Log.Warning($"{this}: Init failed");
            Log.Error(e.ToString());
        }
        finally {
            OperationEnded();
        }
    }

    public Task OnNext() => Task.CompletedTask;
}
