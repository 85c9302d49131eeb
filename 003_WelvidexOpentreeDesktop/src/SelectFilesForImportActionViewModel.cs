/*
 * Drives the action step in which the user picks local files, uploads them and then submits their
 * ids for import. RefreshImpl fetches the allowed file types for the first task item, turns them
 * into an open-file-dialog filter kept in _extensions, and clears UserFiles. AddFile shows the
 * dialog with that filter and passes each chosen path to AddUserFileImpl. That method registers
 * the file to get an id and a transfer ticket, lists the file and uploads it. If anything fails it
 * takes the new entry back out of the list and cancels the ticket. DeleteFile removes a file on
 * the service and then from the list, and Next posts the listed ids.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using Autofac.Extras.Bootstrap;

    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.Core;

    using Serilog;

    [IocType(Key = "SelectFilesForImportActionIdentifier")]
    class SelectFilesForImportActionViewModel : AbstractViewModel, ISelectFilesForImportActionViewModel, IDisposable
    {
        private readonly ISelectFilesForImportActionViewModelAggregateService _ioc;

        private readonly ActionViewModelInput _input;

        private string _extensions;

        private bool _uploading;

        private int _progress;

        public SelectFilesForImportActionViewModel(ISelectFilesForImportActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // The can-execute check requires the parameter to be a UserFileViewModel, which guards
            // the cast in the handler.
            this.DeleteFile = new RelayCommand(async o => await this.DeleteFileImpl((UserFileViewModel)o), o => !this.IsBusy && o is UserFileViewModel);
            this.AddFile = new RelayCommand(
                async o =>
                    {
                        // Filter is whatever the last RefreshImpl built, so it is null until a
                        // refresh has completed.
                        var args = new OpenFileDialogArgument
                                       {
                                           Title = "Select file for import",
                                           Filter = this._extensions,
                                           AllowMultiselect = true,
                                           MultiSelect = true,
                                           AddExtension = false,
                                           CheckFileExists = true,
                                           CheckPathExists = true,
                                           ValidateNames = true
                                       };
                        var openFileDialog = await this._dispatcherProvider.InvokeAsync(() => this._ioc.ViewMediator.ShowOpenFileDialog(args), System.Windows.Threading.DispatcherPriority.Normal, this._input.CancellationToken);
                        // Chosen files are handled one after another, each upload awaited before
                        // the next registration starts. A failure caught inside AddUserFileImpl is
                        // not rethrown, so the loop goes on with the remaining files.
                        if (openFileDialog.DialogAccepted)
                        {
                            foreach (var fileName in openFileDialog.FileNames)
                            {
                                await this.AddUserFileImpl(fileName);
                            }
                        }
                    },
                o => !this.IsBusy);
            // Next stays disabled until at least one file is listed.
            this.Next = new RelayCommand(async o => await this.NextImpl(), o => !this.IsBusy && this.UserFiles.Any());
            this.Refresh = new RelayCommand(async o => await this.RefreshImpl(), o => !this.IsBusy);
        }

        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => this._input.ActionInformation;

        public System.Collections.Generic.IList<ActionTaskItem> Items => this._input.Items;

        public ObservableCollection<UserFileViewModel> UserFiles { get; } = new ObservableCollection<UserFileViewModel>();

        public bool IsFinalAction => false;

        public bool Uploading
        {
            get { return this._uploading; }
            private set
            {
                this._uploading = value;
                this.OnPropertyChanged(nameof(Uploading));
            }
        }

        public int Progress
        {
            get { return this._progress; }
            private set
            {
                this._progress = value;
                this.OnPropertyChanged(nameof(Progress));
            }
        }

        public ICommand DeleteFile { get; }

        public ICommand AddFile { get; }

        public ICommand Refresh { get; }

        public ICommand Back { get; }

        public ICommand Next { get; }

        public async Task Initialise()
        {
            await this.RefreshImpl();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does work, unregistering this instance from the application
        /// messenger; a call with false does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._ioc.ApplicationMessenger.Unregister(this);
            }
        }

        private async Task RefreshImpl()
        {
            this.OperationStarted();
            try
            {
                var response = await this._ioc.GetSelectFilesForImportUow.Invoke(
                                   new GetSelectFilesForImportUowInput(
                                       this.ActionInformation,
                                       this.Items.First(),
                                       this._input.Connection,
                                       this._input.CancellationToken)).Run();

                // Extensions become wildcard patterns whether or not they have a leading dot: a
                // type named Images with extensions png and .jpg gives the combined entry All
                // Supported Filetypes|*.png;*.jpg.
                var allFilters = "All Supported Filetypes|" + string.Join(";", response.Filetypes.SelectMany(i => i.Extensions.Select(e => e.StartsWith(".") ? $"*{e}" : $"*.{e}")));
                // Each file type becomes one label|pattern pair, with the patterns separated by
                // commas in the label and by semicolons after the bar; the Images example gives
                // Images (*.png,*.jpg)|*.png;*.jpg.
                var individualFilters = response.Filetypes.Select(i =>
                {
                    var pattern = string.Join(",", i.Extensions.Select(e => e.StartsWith(".") ? $"*{e}" : $"*.{e}"));
                    var extension = string.Join(";", i.Extensions.Select(e => e.StartsWith(".") ? $"*{e}" : $"*.{e}"));
                    return $"{i.Name} ({pattern})|{extension}";
                });

                // Union places the combined entry after the per-type entries and drops exact
                // duplicates, so two identical file types yield a single filter.
                var filters = individualFilters.Union(new[] { allFilters });

                // Joining with | gives the full filter, e.g. Images (*.png,*.jpg)|*.png;*.jpg|All
                // Supported Filetypes|*.png;*.jpg; an empty Filetypes list leaves just All
                // Supported Filetypes| with no patterns.
                this._extensions = string.Join("|", filters);


                // Refreshing empties the local list on the dispatcher but deletes nothing on the
                // service.
                await this._dispatcherProvider.InvokeAsync(() => { this.UserFiles.Clear(); }, System.Windows.Threading.DispatcherPriority.Normal, this._input.CancellationToken);
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: Refresh failed");
                Log.Error(e.ToString());
                throw;
            }
            finally
            {
                this.OperationEnded();
            }
        }

        /// <summary>
        /// The service delete runs first and the entry is removed only after it succeeds; with no
        /// catch, a failure propagates and the file stays listed.
        /// </summary>
        private async Task DeleteFileImpl(UserFileViewModel file)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }

            this.OperationStarted();
            try
            {
                await this._ioc.DeleteUserFileUow.Invoke(new DeleteUserFileUowInput(file.Id, this._input.Connection, this._input.CancellationToken)).Run();
                await this._dispatcherProvider.InvokeAsync(() => this.UserFiles.Remove(file), System.Windows.Threading.DispatcherPriority.Normal, this._input.CancellationToken);
            }
            finally
            {
                this.OperationEnded();
            }
        }

        /// <summary>
        /// Handles one path: register, list, upload. Failures are logged and not rethrown, so the
        /// caller carries on either way unless cancelling the ticket itself throws.
        /// </summary>
        private async Task AddUserFileImpl(string path)
        {
            this.OperationStarted();
            // Declared outside the try so the catch block can tell how far the method got.
            FileTransferTicket fileTransferTicket = null;
            UserFileViewModel addedFile = null;
            try
            {
                var fileInfo = new System.IO.FileInfo(path);
                // The signature and the file length are read locally and sent with the
                // registration.
                var signature = fileInfo.GetSignature();

                // Progress is reset to 0 for each file, so it restarts per upload rather than
                // spanning the batch.
                this.Progress = 0;
                this.Uploading = true;

                // Register the file with the service, receive a ticket
                var item = this.Items.First();
                var response = await this._ioc.CreateUserFileUow.Invoke(
                                   new CreateUserFileUowInput(
                                       item.InstanceId,
                                       item.ChildId,
                                       System.IO.Path.GetFileName(path),
                                       fileInfo.Length,
                                       signature,
                                       this._input.Connection,
                                       this._input.CancellationToken)).Run();

                var fileId = response.UserFileId;
                fileTransferTicket = response.FileTransferTicket;

                // If the returned id is already listed, no second entry is added and addedFile
                // stays null, so a later failure leaves the existing entry in place.
                if (!this.UserFiles.Any(f => f.Id == fileId))
                {
                    addedFile = new UserFileViewModel(fileId, System.IO.Path.GetFileName(path), fileTransferTicket.Created);
                    this.UserFiles.Add(addedFile);
                }

                // The upload is addressed by the ticket id, not the file id, and reports progress
                // through a callback that sets Progress.
                await this._ioc.UploadUow.Invoke(
                    new UploadUowInput(
                        path,
                        fileTransferTicket.Id,
                        p =>
                            {
                                this.Progress = p;
                            },
                        this._input.Connection,
                        this._input.CancellationToken)).Run();
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: AddUserFile failed");
                Log.Error(e.ToString());

                // Only an entry this call added is removed, restoring the list to its state before
                // this file was chosen.
                if (addedFile != null)
                {
                    this.UserFiles.Remove(addedFile);
                }

                // Cancel the ticket if the upload fails
                if (fileTransferTicket != null)
                {
                    // The ticket is cancelled only if registration returned one.
                    await this._ioc.CancelTicketUow.Invoke(new CancelTicketUowInput(fileTransferTicket.Id, this._input.Connection, this._input.CancellationToken)).Run();
                }
            }
            finally
            {
                // Uploading is cleared on success and failure alike.
                this.Uploading = false;
                this.OperationEnded();
            }
        }

        private async Task NextImpl()
        {
            this.OperationStarted();
            try
            {
                // Ids are sent in the order the files appear in UserFiles.
                var fileIds = this.UserFiles.Select(i => i.Id).ToList();

                await this._ioc.PostSelectFilesForImportUow.Invoke(
                    new PostSelectFilesForImportUowInput(
                        this.ActionInformation,
                        this.Items.First(),
                        fileIds,
                        this._input.Connection,
                        this._input.CancellationToken)).Run();
            }
            finally
            {
                this.OperationEnded();
            }
        }
    }
}
