/*
 * Collects the on-disk state of every document that a checkin task refers to and sends that state
 * back as one list. Initialise first asks one unit of work for the task's documents. It then
 * probes each path through FileInfo for existence, read-only flag, length, last write time,
 * writeability and signature. Finally it hands the collected list to a second unit of work. Any
 * exception in this sequence is logged and not rethrown, so callers of Initialise never see a
 * failure, and OnNext has nothing left to do.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Common;
using Serilog;
using Welvidex.Opentree;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Get the checkin details for the documents
    /// </summary>
    [IocType(Key = "GetDocumentCheckinClientsideDetailsActionIdentifier")]
    class GetDocumentCheckinClientsideDetailsActionViewModel : 
        AbstractViewModel, 
        IGetDocumentCheckinClientsideDetailsActionViewModel
    {
        /* Fields */
        private readonly IGetDocumentCheckinClientsideDetailsActionViewModelAggregateService _ioc;
        private readonly OverviewActionViewModelInput _input;

        /* Properties */
        /// <summary>
        /// This action should be automatically processed
        /// </summary>
        public bool AllowAutoselect => true;

        /// <summary>
        /// This action cannot be run multiple times for the same usertask
        /// </summary>
        public bool SupportsMultiple => false;

        /// <summary>
        /// Information about the action
        /// </summary>
        public ActionInformation ActionInformation => _input.ActionInformation;

        /// <summary>
        /// Information about the usertask on which the action is being executed
        /// </summary>
        public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ioc">IOC</param>
        /// <param name="input">Input</param>
        public GetDocumentCheckinClientsideDetailsActionViewModel(
            IGetDocumentCheckinClientsideDetailsActionViewModelAggregateService ioc,
            OverviewActionViewModelInput input)
        {
            // Both dependencies are required; a null fails at construction, not later inside
            // Initialise.
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Obtain the necessary data for the Initialise step
        /// </summary>
        /// <returns>Task</returns>
        public async Task Initialise()
        {
            // OperationStarted and OperationEnded bracket the whole run, and the finally block
            // below keeps them paired even when a step throws.
            OperationStarted();

            try
            {
                // This fetch must complete first because its Documents list drives the loop. The
                // action information and task item passed here are the same values the public
                // properties expose.
                var response = await _ioc.GetDocumentCheckinClientsideDetailsActionUow.Invoke(new GetDocumentCheckinClientsideDetailsActionUowInput(
                    ActionInformation,
                    _input.ActionTaskItem,
                    _input.Connection,
                    _input.CancellationToken)).Run();

                // Iterate through the clients documents
                var states = new System.Collections.Generic.List<DocumentClientsideStateDto>();

                // One state record is produced per returned document, in the same order, including
                // documents whose file is missing. An empty list still reaches the post step, with
                // no entries.
                foreach (var document in response.Documents)
                {
                    Log.Debug($"{this}: Getting file info for '{document.Path}'");
                    // The path is converted by PathHelper.GetUniversalPath before FileInfo is
                    // built, so the probe uses that form rather than the raw server path.
                    var info = new FileInfo(PathHelper.GetUniversalPath(document.Path));

                    // InstanceId and DocumentId are set unconditionally, so every record can be
                    // matched to its document even when all file fields stay at their defaults.
                    var state = new DocumentClientsideStateDto();
                    state.InstanceId = document.InstanceId;
                    state.DocumentId = document.DocumentId;

                    if (info.Exists)
                    {
                        state.Exists = true;
                        state.IsReadOnly = info.IsReadOnly;
                        state.FileLength = info.Length;
                        state.FileLastWriteTimeUtc = info.LastWriteTimeUtc;

                        // The attribute is cleared only for the writeability probe. Its real value
                        // has already been stored in state.IsReadOnly and is put back on disk
                        // afterwards.
                        var originalReadOnly = info.IsReadOnly;
                        info.IsReadOnly = false;

                        try
                        {
                            state.IsFileWriteable = info.IsFileWriteable(FileShare.None);
                        }
                        finally
                        {
                            // Restoring in finally keeps the file's read-only setting even if the
                            // probe throws. Such an exception is not caught per file, so it ends
                            // the loop and the post step is skipped.
                            info.IsReadOnly = originalReadOnly;
                        }

                        try
                        {
                            // Only IOException is caught here, so one unreadable file leaves
                            // Signature unset and the loop continues. Any other exception type
                            // aborts the whole run.
                            state.Signature = info.GetSignature();
                        }
                        catch (IOException ex)
                        {
                            // Catch any IOException that may happen with GetSignature
                            Log.Warning($"{this}: Failed to get signature for '{info.FullName}'");
                            Log.Error(ex.ToString());
                        }
                    }
                    else
                    {
                        // A missing file is logged, and its record is still added with Exists left
                        // false.
                        Log.Warning($"{this}: '{info.FullName}' does not exist");
                    }

                    states.Add(state);
                }

                // Posting happens once, after every document has been probed, so the receiving
                // service gets the complete list in a single call.
                await _ioc.PostGetDocumentCheckinClientsideDetailsAction.Invoke(new PostGetDocumentCheckinClientsideDetailsActionUowInput(
                    states,
                    ActionInformation,
                    ActionTaskItem,
                    _input.Connection,
                    _input.CancellationToken)).Run();
            }
            catch (Exception ex)
            {
                // The failure is logged and swallowed rather than rethrown.
                Log.Warning($"{this}: Init failed");
                Log.Error(ex.ToString());
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// NextClick command. Executes the task.
        /// </summary>
        /// <returns>Task</returns>
        public Task OnNext()
        {
            // No work on Next; everything happens in Initialise.
            return Task.CompletedTask;
        }
    }

}
