/*
 * Presents a document for review and records the reviewer's decision. RefreshImpl, run by
 * Initialise, fetches review details for the first task item and downloads a PDF preview into a
 * temp file kept in _fullPath. On the dispatcher it then sets the filename, Preview, comments and
 * default tool; accepted and rejected history entries are appended afterwards. ViewMarkup swaps
 * the preview between the reviewer's own annotations, saved as XFDF, and one comment's markup,
 * reloading _fullPath underneath each time. Next posts the chosen annotations with YourResponse,
 * and Dispose frees the preview and deletes the temp file.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.PdfTron;
using static Welvidex.Opentree.Desktop.PdfTron.Tools.ToolManager;
using Polly;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.PdfTron.Tools;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// One comment row. Author, time, XFDF markup and text are fixed at construction; only Selected
    /// changes afterwards.
    /// </summary>
    public class UserCommentViewModel : AbstractViewModel
    {
        public string UserDisplayName { get; }
        public DateTime Timestamp { get; }
        public string Markup { get; }
        public string Comment { get;}

        bool _selected;
        public bool Selected
        {
            get => _selected;
            set
            {
                _selected = value;
                OnPropertyChanged(nameof(Selected));
                // Asks WPF's CommandManager to re-evaluate CanExecute on bound commands after
                // every selection change.
                CommandManager.InvalidateRequerySuggested();
            }
        }


        public UserCommentViewModel(string userDisplayName, DateTime timestamp, string markup, string comment)
        {
            UserDisplayName = userDisplayName;
            Timestamp = timestamp;
            Markup = markup;
            Comment = comment;
        }
    }

    /// <summary>
    /// Shares its registration key with ReviewDocumentOverviewActionViewModel, which implements a
    /// different interface.
    /// </summary>
    [IocType(Key = "ReviewDocumentActionIdentifier")]
    class ReviewDocumentActionViewModel
        : AbstractViewModel
        , IReviewDocumentActionViewModel
    {
        private readonly IReviewDocumentActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;

        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public IList<ActionTaskItem> Items => _input.Items;

        public bool IsFinalAction => false;

        private string _filename;
        public string Filename
        {
            get => _filename;
            private set
            {
                _filename = value;
                OnPropertyChanged(nameof(Filename));
            }
        }

        /// <summary>
        /// Path of the temp PDF written by GetPreview. It is empty when the last download failed
        /// and null before the first one.
        /// </summary>
        private string _fullPath;
        private UserCommentViewModel _initiatorComment;
        private string _yourResponse;
        /// <summary>
        /// The reviewer's own annotations saved as XFDF while a comment's markup is showing. Null
        /// until the first comment is viewed.
        /// </summary>
        private string _currentAnnotationEdit;
        private PdfDocumentContainer _preview;
        public PdfDocumentContainer Preview
        {
            get => _preview;
            set
            {
                // The outgoing container is disposed on every assignment, so nothing else may keep
                // using the old one.
                _preview?.Dispose();
                _preview = value;
                OnPropertyChanged(nameof(Preview));
            }
        }


        private ToolManager.ToolType _selectTool;
        public ToolManager.ToolType SelectTool
        {
            get => _selectTool;
            set
            {
                _selectTool = value;
                OnPropertyChanged(nameof(SelectTool));
            }
        }

        /// <summary>
        /// Filled from the response's comments and then from history events. It is cleared on each
        /// refresh.
        /// </summary>
        public ObservableCollection<UserCommentViewModel> OtherResponses { get; } = new ObservableCollection<UserCommentViewModel>();

        public UserCommentViewModel InitiatorComment
        {
            get => _initiatorComment;
            set
            {
                _initiatorComment = value;
                OnPropertyChanged(nameof(InitiatorComment));
            }
        }

        public string YourResponse
        {
            get => _yourResponse;
            set
            {
                _yourResponse = value;
                OnPropertyChanged(nameof(YourResponse));
            }
        }

        private ReviewPanelDto _reviewPanel;
        public ReviewPanelDto ReviewPanel
        {
            get => _reviewPanel;
            private set
            {
                _reviewPanel = value;
                OnPropertyChanged(nameof(ReviewPanel));
            }
        }

        private bool _hasError;
        public bool HasError
        {
            get => _hasError;
            private set
            {
                _hasError = value;
                OnPropertyChanged(nameof(HasError));
            }
        }

        public ICommand ViewMarkup { get; }

        public ICommand SidePanelSizeChangedCommand { get; }

        public ICommand AnnotationModificationCommand { get; }

        public ICommand RetryCommand { get; }

        public ICommand Back { get; }

        public ICommand Next { get; }
        
        public ReviewDocumentActionViewModel(IReviewDocumentActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Tool-selection messages sent to this view id update SelectTool.
            _ioc.ApplicationMessenger.Register(this, _input.ActionInformation.ViewId, true, (PdfSelectToolMessage n) =>
            {
                SelectTool = n.ToolType;
            }, false);

            // Executes nothing; only its CanExecute, which is false while busy, has an effect.
            AnnotationModificationCommand = new RelayCommand(
                o =>
                {
                },
                o =>
                {
                    return !IsBusy;
                });

            ViewMarkup = new RelayCommand(
               o =>
               {
                   // The parameter must be a UserCommentViewModel; any other type throws
                   // InvalidCastException.
                   var comment = (UserCommentViewModel)o;

                   if (Preview?.Document == null)
                       return;

                   // Clicking the comment already shown toggles it off. The original file is
                   // reloaded, and the saved own annotations are reapplied if there are any.
                   if (comment.Selected)
                   {
                       comment.Selected = false;
                       var doc = new pdftron.PDF.PDFDoc(_fullPath);

                       if (!string.IsNullOrWhiteSpace(_currentAnnotationEdit))
                           doc.FDFUpdate(new pdftron.FDF.FDFDoc(pdftron.FDF.FDFDoc.CreateFromXFDF(_currentAnnotationEdit)));

                       Preview = new PdfDocumentContainer(doc);
                       _ioc.ApplicationMessenger.Send(new HistoricMarkupDisplayMessage() { Showing = false }, _input.ActionInformation.ViewId);
                       return;
                   }


                   // For example: the reviewer draws A and clicks comment X, so A is saved and X
                   // is shown. Clicking Y then saves nothing and shows Y. Clicking Y again
                   // restores the file with A.
                   var hasAnySelected = _initiatorComment.Selected || OtherResponses.Any(i => i.Selected);

                   if (hasAnySelected)
                   {
                       _initiatorComment.Selected = false;

                       foreach (var other in OtherResponses)
                           other.Selected = false;
                   }
                   else
                   {
                       // Saving happens only when leaving the reviewer's own view. Otherwise the
                       // preview holds a comment's markup, and extracting it would overwrite the
                       // saved edits.
                       using var annotationOnly = Preview.Document.FDFExtract(pdftron.PDF.PDFDoc.ExtractFlag.e_annots_only);
                       _currentAnnotationEdit = annotationOnly.SaveAsXFDF();
                       annotationOnly.Close();
                   }

                   // A fresh load from _fullPath keeps the markup of different comments from
                   // piling up in one document.
                   var commentDoc = new pdftron.PDF.PDFDoc(_fullPath);
                   commentDoc.FDFUpdate(new pdftron.FDF.FDFDoc(pdftron.FDF.FDFDoc.CreateFromXFDF(comment.Markup)));

                   Preview = new PdfDocumentContainer(commentDoc);
                   comment.Selected = true;
                   _ioc.ApplicationMessenger.Send(new HistoricMarkupDisplayMessage() { Showing = true }, _input.ActionInformation.ViewId);
               },
               o =>
               {
                   return !IsBusy;
               });

            RetryCommand = new RelayCommand(
                async o =>
                {
                    OperationStarted();
                    try
                    {
                        // Downloads the preview again into a new temp file. On failure GetPreview
                        // returns an empty path, which leaves Preview null.
                        this._fullPath = await GetPreview();
                        await _dispatcherProvider.InvokeAsync(() =>
                        {
                            Preview = string.IsNullOrWhiteSpace(_fullPath) ? null : new PdfDocumentContainer(new pdftron.PDF.PDFDoc(_fullPath));

                            // Pan becomes the default tool only when none has been chosen; an
                            // existing choice is kept.
                            if (SelectTool == ToolManager.ToolType.None)
                                SelectTool = ToolManager.ToolType.Pan;
                        },
                        System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
                    }
                    finally
                    {
                        OperationEnded();
                    }
                },
                o =>
                {
                    return !IsBusy;
                });

            Next = new RelayCommand(
                async o =>
                {
                    OperationStarted();
                    try
                    {
                        string annotations = string.Empty;

                        // If a comment's markup is on screen, the saved own annotations are sent
                        // instead of what is displayed. If there is no preview at all, an empty
                        // string is sent.
                        var hasAnySelected = (_initiatorComment?.Selected ?? false) || OtherResponses.Any(i => i.Selected);
                        if (hasAnySelected)
                        {
                            annotations = _currentAnnotationEdit;
                        }
                        else if (Preview != null && Preview.Document != null)
                        {
                            using var annotationOnly = Preview.Document.FDFExtract(pdftron.PDF.PDFDoc.ExtractFlag.e_annots_only);
                            annotations = annotationOnly.SaveAsXFDF();
                            annotationOnly.Close();
                        }
                        

                        // The command parameter must be a bool and is passed through unchanged;
                        // only the first item is posted.
                        await _ioc.PostReviewDocumentActionUow(new PostReviewDocumentActionUowInput(ActionInformation, _input.Items.First(), (bool)o,  annotations, YourResponse,  _input.Connection, _input.CancellationToken)).Run();
                    }
                    catch (Exception e)
                    {
                        Serilog.Log.Warning($"{this}: Failed to complete review");
                        Serilog.Log.Error(e.ToString());
                        // Rethrown after logging, so the caller of the command sees the failure.
                        // The end call still runs in finally.
                        throw;
                    }
                    finally
                    {
                        OperationEnded();
                    }
                },
                o =>
                {
                    return !IsBusy;
                });

            // The parameter must be an (int column, int width) tuple. Column 0 sets the left panel
            // and 1 sets the right; any other column is only forwarded to the unit of work.
            SidePanelSizeChangedCommand = new RelayCommand(
                async o =>
                {
                    (int column, int width) = ((int column, int width))o;

                    OperationStarted();
                    try
                    {
                        if (column == 0)
                        {
                            ReviewPanel.LeftPanel.DesiredWidth = width;
                        }
                        else if (column == 1)
                        {
                            ReviewPanel.RightPanel.DesiredWidth = width;
                        }

                        await _ioc.ReviewPanelSizeChangedUow(
                            new Core.ReviewPanelSizeChangedUowInput(column, width, _input.Connection, _input.CancellationToken)).Run();
                    }
                    finally
                    {
                        OperationEnded();
                    }
                },
                o =>
                {
                    // Always enabled, so resizing is still recorded while another operation keeps
                    // the view busy.
                    return true;
                });

            // The panel sizes come from the view state for this view id. The resize command writes
            // its widths into this object.
            ReviewPanel = _ioc.ViewManager.ViewState(_input.ActionInformation.ViewId).ReviewPanel;
        }

        public async Task Initialise()
        {
            await RefreshImpl();
        }

        private async Task RefreshImpl()
        {
            ReviewDocumentActionGetResponse getReviewDocumentResponse;

            OperationStarted();
            try
            {
                // Only the first item is reviewed. An empty list throws InvalidOperationException,
                // which is logged and rethrown below.
                var item = _input.Items.First();

                getReviewDocumentResponse = await _ioc.GetReviewDocumentActionUow(new GetReviewDocumentActionUowInput(ActionInformation, item, _input.Connection, _input.CancellationToken)).Run();

                //Delete previous file and create a new preview
                if (!string.IsNullOrWhiteSpace(_fullPath) && System.IO.File.Exists(_fullPath))
                    TryDeleteFile(_fullPath);

                // Each refresh writes a new temp file, and _fullPath now points at it.
                _fullPath = await GetPreview();

                await _dispatcherProvider.InvokeAsync(() =>
                {
                    Filename = getReviewDocumentResponse.DocumentFilename;
                    Preview = string.IsNullOrWhiteSpace(_fullPath) ? null : new PdfDocumentContainer(new pdftron.PDF.PDFDoc(_fullPath));

                    // The response's initiator comment is dereferenced directly, while its
                    // Comments list may be null and is then skipped.
                    InitiatorComment = new UserCommentViewModel(getReviewDocumentResponse.InitiatorComment.UserDisplayName,
                                                                getReviewDocumentResponse.InitiatorComment.Timestamp,
                                                                getReviewDocumentResponse.InitiatorComment.Markup,
                                                                getReviewDocumentResponse.InitiatorComment.Body);
                    OtherResponses.Clear();
                    if (getReviewDocumentResponse.Comments != null)
                    {
                        foreach (var comment in getReviewDocumentResponse.Comments)
                        {
                            OtherResponses.Add(
                                new UserCommentViewModel(comment.UserDisplayName,
                                                         comment.Timestamp,
                                                         comment.Markup,
                                                         comment.Body));
                        }
                    }

                    if (SelectTool == ToolManager.ToolType.None)
                        SelectTool = ToolManager.ToolType.Pan;


                },
                System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);

                // This runs after the dispatcher call has finished. Accepted and rejected events
                // each add one row; other event types are ignored.
                foreach (var entry in getReviewDocumentResponse.HistoryEvents)
                {
                    if (entry is DocumentAcceptedHistoryEventDto accepted)
                    {
                        // Only the first comment of an event is shown. With none, the markup and
                        // text fall back to empty strings.
                        var comment = accepted.Comments.FirstOrDefault();

                        OtherResponses.Add(new UserCommentViewModel(accepted.UserDisplayName,
                                                                       accepted.Date,
                                                                       comment?.Markup.Markup ?? string.Empty,
                                                                       comment?.Comment ?? string.Empty));
                    }
                    else if (entry is DocumentRejectedHistoryEventDto rejected)
                    {
                        var comment = rejected.Comments.FirstOrDefault();

                        OtherResponses.Add(new UserCommentViewModel(rejected.UserDisplayName,
                                                                      rejected.Date,
                                                                      comment?.Markup.Markup ?? string.Empty,
                                                                      comment?.Comment ?? string.Empty));
                    }
                }
            }
            catch (Exception e)
            {
                Serilog.Log.Warning($"{this}: Refresh failed");
                Serilog.Log.Error(e.ToString());
                throw;
            }
            finally
            {
                OperationEnded();
                // Raised in finally so the list is re-read even after a failed refresh.
                OnPropertyChanged(nameof(OtherResponses));
            }
        }

        /// <summary>
        /// Downloads the preview of the first item into a new temp file and returns its path. Any
        /// failure is logged, sets HasError and returns an empty string, which callers turn into a
        /// null Preview.
        /// </summary>
        async Task<string> GetPreview()
        {
            string filename = string.Empty;
            try
            {
                // GetTempFileName creates an empty file on disk and returns its path.
                filename = Path.GetTempFileName();
                System.IO.FileInfo file = new System.IO.FileInfo(filename);
                // Cleared before each attempt so that HasError only reflects the latest download.
                HasError = false;

                var selectedItem = _input.Items.First();

                Serilog.Log.Verbose($"{this}: Getting preview file for InstanceId: {selectedItem.InstanceId} ChildId: {selectedItem.ChildId} ChildName: {selectedItem.ChildName}");

                Uri address;
                address = await _input.Connection.Directory().GetServiceAddress(Core.Service.Application.DocumentsApi.WellKnownServiceName, _input.CancellationToken);
                using Core.Service.Application.DocumentsApi api = new Core.Service.Application.DocumentsApi(address, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);

                // Item1 of the returned tuple is the content stream that is written to the file.
                var preview = await api.Preview(selectedItem.InstanceId, selectedItem.ChildId, _input.CancellationToken);

                // Only write cache if we know we succeeded
                if (!file.Directory.Exists)
                    file.Directory.Create();

                using System.IO.FileStream tempfileStream = file.Create();
                // Create truncates the empty temp file before the stream is copied into it.
                await preview.Item1.CopyToAsync(tempfileStream);
                preview.Item1.Close();
                return filename;
            }
            catch (Exception e)
            {
                Serilog.Log.Warning($"{this}: Failed to get preview file");
                Serilog.Log.Error(e.ToString());
                HasError = true;
                return string.Empty;
            }
        }

        private static void TryDeleteFile(string path)
        {
            // Only IOException is retried, up to five times after the first attempt, with waits of
            // 2, 3, 4, 5 and 6 seconds, 20 seconds in all. The waits block the calling thread, and
            // after the last attempt the exception propagates.
            var policy = Policy
                    .Handle<IOException>()
                    .WaitAndRetry(retryCount: 5, retryAttempt => TimeSpan.FromSeconds(retryAttempt + 1));

            policy.Execute(() =>
            {
                // File.Exists returns false for a null or empty path, so an unset _fullPath
                // deletes nothing.
                if (System.IO.File.Exists(path))
                    System.IO.File.Delete(path);
            });
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The preview document is released before its temp file is deleted with the retry
                // policy above.
                Preview?.Dispose();
                TryDeleteFile(_fullPath);
            }
        }
    }
}
