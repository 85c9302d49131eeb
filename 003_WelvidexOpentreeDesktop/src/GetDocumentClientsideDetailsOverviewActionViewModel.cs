/*
 * Gathers the local file state for each document that a server action lists, and posts those
 * states back to the service. Initialise fetches the document list through the get unit of work
 * and builds one DocumentClientsideStateDto per document, filling in file facts only when the file
 * exists on disk. It then sends the whole list through the post unit of work. Any failure is
 * logged and swallowed, with OperationStarted and OperationEnded around the work. OnNext does
 * nothing.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl;
using Newtonsoft.Json;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Documents;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Registered under the name of the action identifier this view-model handles.
    /// </summary>
    [IocType(Key = "GetDocumentClientsideDetailsActionIdentifier")]
    internal class GetDocumentClientsideDetailsOverviewActionViewModel : AbstractViewModel, IGetDocumentClientsideDetailsOverviewActionViewModel
    {
        private readonly IGetDocumentClientsideDetailsOverviewActionViewModelAggregateService _ioc;
        private readonly OverviewActionViewModelInput _input;

        public ActionInformation ActionInformation => _input.ActionInformation;
        public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

        public GetDocumentClientsideDetailsOverviewActionViewModel(IGetDocumentClientsideDetailsOverviewActionViewModelAggregateService ioc, OverviewActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <inheritdoc />
        public async Task Initialise()
        {
            OperationStarted();
            try
            {
                // Get details from server.
                var clientSideDetailsActionResponse = await _ioc.GetDocumentClientsideDetailsActionUow(new GetDocumentClientsideDetailsActionUowInput(ActionInformation, ActionTaskItem, _input.Connection, _input.CancellationToken)).Run();
                var files = new List<DocumentClientsideStateDto>();
                // Each listed document adds exactly one entry; a missing file still adds an entry
                // that carries only its instance and document ids.
                foreach (var item in clientSideDetailsActionResponse.Documents)
                {
                    Log.Debug($"{this}: Getting file info for '{item.Path}'");

                    // Get file info.
                    var info = new FileInfo(PathHelper.GetUniversalPath(item.Path));

                    var action = new DocumentClientsideStateDto();
                    action.InstanceId = item.DocumentIdentifier.InstanceId;
                    action.DocumentId = item.DocumentIdentifier.DocumentId;

                    if (info.Exists)
                    {
                        action.Exists = true;
                        action.IsReadOnly = info.IsReadOnly;
                        action.FileLength = info.Length;
                        action.FileLastWriteTimeUtc = info.LastWriteTimeUtc;
                        try
                        {
                            // Only IOException is caught here; any other exception reaches the
                            // outer catch and stops the whole post.
                            action.Signature = info.GetSignature();
                        }
                        catch (IOException ex)
                        {
                            Log.Warning($"{this}: Failed to get signature for '{info.FullName}'");
                            Log.Error(ex.ToString());
                        }

                        // Get checked out state.
                        var restoreReadOnly = info.IsReadOnly;
                        // Setting FileInfo.IsReadOnly changes the file's attribute on disk, so the
                        // read-only flag alone does not decide the FileShare.None writeability
                        // check. The original value is written back in finally, even if the check
                        // throws.
                        info.IsReadOnly = false;
                        try
                        {
                            action.IsFileWriteable = info.IsFileWriteable(FileShare.None);
                        }
                        finally
                        {
                            info.IsReadOnly = restoreReadOnly;
                        }

                        try
                        {
                            // The signature is read again after the attribute has been restored,
                            // and replaces the earlier value when it succeeds.
                            action.Signature = info.GetSignature();
                        }
                        catch (IOException ex)
                        {
                            Log.Warning($"{this}: Failed to get signature for '{info.FullName}'");
                            Log.Error(ex.ToString());
                        }
                    }
                    else
                    {
                        Log.Warning($"{this}: '{info.FullName}' does not exist");
                    }

                    files.Add(action);
                }

                // The list is posted even when the response listed no documents, in which case it
                // is empty.
                await _ioc.PostGetDocumentClientsideDetailsUow(new PostGetDocumentClientsideDetailsActionUowInput(files, ActionInformation, ActionTaskItem, _input.Connection, _input.CancellationToken)).Run();
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so Initialise always completes and no state
                // is posted after a failure.
                Log.Warning($"{this}: Init failed");
                Log.Error(e.ToString());
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <inheritdoc />
        public Task OnNext()
        {
            // Nothing happens on Next for this action.
            return Task.CompletedTask;
        }
    }
}
