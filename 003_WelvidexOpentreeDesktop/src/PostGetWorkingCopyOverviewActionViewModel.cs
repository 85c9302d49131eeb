/*
 * Carries out the client side of a post-get-working-copy action: it asks the server for transfer
 * details, places the downloaded file at its destination on disk, then reports the outcome back to
 * the server. Initialise runs the get unit of work, moves any existing destination file aside as a
 * timestamped backup, moves the download into place and clears the read-only flag, then runs the
 * post unit of work with hasErrors false. A failure anywhere in those steps is logged and reported
 * with hasErrors true instead.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = "PostGetWorkingCopyActionIdentifier")]
    internal class PostGetWorkingCopyOverviewActionViewModel : AbstractViewModel, IPostGetWorkingCopyOverviewActionViewModel
    {
        private readonly IPostGetWorkingCopyOverviewActionViewModelAggregateService _ioc;

        private readonly OverviewActionViewModelInput _input;

        public ActionInformation ActionInformation => this._input.ActionInformation;

        public ActionTaskItem ActionTaskItem => this._input.ActionTaskItem;

        public PostGetWorkingCopyOverviewActionViewModel(IPostGetWorkingCopyOverviewActionViewModelAggregateService ioc, OverviewActionViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Initialise()
        {
            OperationStarted();
            try
            {
                // Performe an action on the client that requires the API to perform an operation
                var response = await this._ioc.PostGetWorkingCopyActionGetUow(new PostGetWorkingCopyActionGetUowInput(ActionInformation, ActionTaskItem, this._input.Connection, this._input.CancellationToken)).Run<PostGetWorkingCopyActionGetResponse>();

                // Manage the transfer, check if the API actually sent a file to the client
                var destination = new FileInfo(response.Destination);
                // NoTransferRequired skips every file move, but the read-only step below still
                // runs on the destination as given.
                if (!response.NoTransferRequired)
                {
                    if (!string.IsNullOrEmpty(response.DownloadPath))
                    {
                        // An existing file is renamed in its own folder rather than overwritten.
                        // For example, report.docx becomes "report - yyyy-MM-dd HH-mm-ss.docx"
                        // with the current local time, formatted with the invariant culture and
                        // with hyphens in place of colons.
                        if (destination.Exists)
                        {
                            // The destination file exists on the clients file system
                            // Move the destination file to another location on the clients file system
                            var directory = System.IO.Path.GetDirectoryName(response.Destination);
                            var fileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(response.Destination);

                            var extension = System.IO.Path.GetExtension(response.Destination);
                            var newBackup = System.IO.Path.Combine(directory, fileNameWithoutExtension + " - " + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss", CultureInfo.InvariantCulture) + extension);

                            Serilog.Log.Debug($"{this}: Move {response.Destination} to {newBackup}");

                            // The read-only flag is cleared before the move and put back on the
                            // backup afterwards, so the backup keeps the original attribute.
                            var isReadOnly = destination.IsReadOnly;
                            if (isReadOnly)
                            {
                                Serilog.Log.Verbose($"{this}: Renove readonly attribute from {newBackup}");
                                destination.IsReadOnly = false;
                            }

                            destination.MoveTo(newBackup);
                            
                            if (isReadOnly)
                            {
                                Serilog.Log.Verbose($"{this}: Restore readonly attribute to {newBackup}");
                                // After MoveTo the destination FileInfo points at the backup path,
                                // so a new instance is built for the backup to restore its flag.
                                destination = new FileInfo(newBackup)
                                              {
                                                  IsReadOnly = isReadOnly
                                              };
                            }
                        }

                        // Now move the downloaded file from somewhere arbitrary to our partner directory
                        var source = new FileInfo(response.DownloadPath);

                        Serilog.Log.Debug($"{this}: Move {response.DownloadPath} to {response.Destination}");
                        // CreateDirectory does nothing when the folder already exists; it makes
                        // sure the move has a target folder.
                        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(response.Destination));
                        source.MoveTo(response.Destination);
                        // Rebuilt so that the read-only check below looks at the newly placed file
                        // rather than at the backup path.
                        destination = new FileInfo(response.Destination);
                    }
                    else
                    {
                        Serilog.Log.Verbose($"{this}: No file was downloaded, destination {response.Destination} must already exist");
                    }
                }

                // On every path that reaches this point, the file at the destination is left
                // writable before success is reported.
                if (destination.IsReadOnly)
                {
                    Serilog.Log.Verbose($"{this}: Remove readonly attribute from {response.Destination}");
                    destination.IsReadOnly = false;
                }

                // Manage the transfer has completed and the API record that the client is complete
                await this._ioc.PostGetWorkingCopyPostUow(new PostGetWorkingCopyActionPostUowInput(false, ActionInformation, ActionTaskItem, this._input.Connection, this._input.CancellationToken)).Run();
            }
            catch (Exception e)
            {
                Serilog.Log.Warning($"{this}: Failed");
                Serilog.Log.Error(e.ToString());
                // The failure report runs inside the catch block, so if it throws too, that
                // exception leaves Initialise; OperationEnded still runs in finally.
                await this._ioc.PostGetWorkingCopyPostUow(new PostGetWorkingCopyActionPostUowInput(true, ActionInformation, ActionTaskItem, this._input.Connection, this._input.CancellationToken)).Run();
            }
            finally
            {
                OperationEnded();
            }

            
        }

        /// <summary>
        /// No follow-up step: the whole action completes during Initialise.
        /// </summary>
        public Task OnNext()
        {
            return Task.CompletedTask;
        }
    }
}
