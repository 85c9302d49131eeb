using System;
using System.IO;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview display for the PostCheckin action
    /// </summary>
    [IocType(Key = "PostCheckinActionIdentifier")]
    class PostCheckinOverviewActionViewModel : AbstractViewModel, IPostCheckinOverviewActionViewModel
    {
        /* Fields */
        private readonly IPostCheckinOverviewActionViewModelAggregateService _ioc;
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
        /// constructor
        /// </summary>
        /// <param name="ioc">IOC</param>
        /// <param name="input">Input</param>
        public PostCheckinOverviewActionViewModel(IPostCheckinOverviewActionViewModelAggregateService ioc, OverviewActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Obtain the necessary data for the Initialise step
        /// </summary>
        /// <returns>Task</returns>
        public async Task Initialise()
        {
            OperationStarted();

            try
            {
                // Order matters: the server's answer is fetched, the local file is adjusted, and
                // only then is completion posted.
                var checkIncoming = await _ioc.GetPostCheckinActionUow.Invoke(
                    new GetPostCheckinActionUowInput(
                        ActionInformation,
                        ActionTaskItem,
                        _input.Connection,
                        _input.CancellationToken)).Run();

                // Legacy mode mode seems to rely on having the tmp files in read only mode
                if (!checkIncoming.IsDirectStore)
                {
                    var incomingFile = new FileInfo(checkIncoming.LocalPath);
                    incomingFile.IsReadOnly = true;
                }

                // Not reached if marking the file read-only throws, so completion is reported only
                // after the local step succeeds.
                await _ioc.PostCheckinActionUow.Invoke(
                    new PostCheckinActionUowInput(
                        ActionInformation,
                        ActionTaskItem,
                        _input.Connection,
                        _input.CancellationToken)).Run();
            }
            catch (Exception ex)
            {
                Log.Warning($"{this}: Init Failed");
                Log.Error(ex.ToString());
                // Rethrown after logging so the caller sees the failure.
                throw;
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
            // Nothing to do on Next; all work happens in Initialise.
            return Task.CompletedTask;
        }
    }
}
