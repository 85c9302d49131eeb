/*
 * Drives a review-comments workflow step. It downloads the document's PDF preview to a temporary
 * file, shows the initiator's comment and each reviewer's response, and lets the user view one
 * comment's markup overlaid on that file. Initialise calls RefreshImpl, which fetches the comments
 * and the preview asynchronously and then fills the bound properties through the dispatcher.
 * Commands post the finished review, open or close fullscreen through messenger messages keyed by
 * the view id, and persist side-panel widths. The temporary file path in _fullPath is shared by
 * refresh, ViewMarkup and Dispose, and Dispose deletes it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Desktop.ExplorerControl;
using Welvidex.Opentree.Desktop.PdfTron;
using Welvidex.Opentree.Desktop.PdfTron.Tools;
using pdftron.FDF;
using pdftron.PDF;
using Polly;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// The view model that handles user review comments actions.
    /// </summary>
    [IocType(Key = "ReviewCommentsActionIdentifier")]
    internal class ReviewCommentsActionViewModel : AbstractViewModel, IReviewCommentsActionViewModel
    {
        #region Fields
        private readonly IReviewCommentsActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;

        // Properties
        private string _filename;
        /// <summary>
        /// Holds the path of the temporary PDF written by GetPreview; it is empty after a failed
        /// download. Each refresh deletes the previous file before replacing it. Every markup view
        /// reopens this file, so overlays always start from the unannotated document.
        /// </summary>
        private string _fullPath;
        /// <summary>
        /// Owned by this view model: the Preview setter disposes the previous container whenever a
        /// new one is assigned.
        /// </summary>
        private PdfDocumentContainer _preview;
        private ToolManager.ToolType _selectTool;
        private UserCommentViewModel _initiatorComment;

        /// <summary>
        /// Taken from the view manager's state for this view id at the end of the constructor. The
        /// side-panel command changes its panel widths in place.
        /// </summary>
        private ReviewPanelDto _reviewPanel;
        #endregion

        #region Constructors
        public ReviewCommentsActionViewModel(
            IReviewCommentsActionViewModelAggregateService ioc,
            ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Tool choices published for this view id update SelectTool, so the bound viewer
            // follows tool changes made elsewhere in the same view.
            _ioc.ApplicationMessenger.Register<PdfSelectToolMessage>(this, _input.ActionInformation.ViewId, true, (n) => SelectTool = n.ToolType);

            // Posts the review for the first task item only, and the command is disabled while
            // IsBusy. OperationStarted and OperationEnded bracket the call, so the busy state
            // clears even if the post throws.
            Done = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    await _ioc.PostReviewCommentsActionUow(new PostReviewCommentsActionUowInput(
                        ActionInformation,
                        _input.Items.First(),
                        _input.Connection,
                        _input.CancellationToken)).Run();
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy);

            ShowFullscreen = new RelayCommand(o =>
            {
                _ioc.ApplicationMessenger.Send(new OpenFullscreenMessage(this), _input.ActionInformation.ViewId);
            }, o => !IsBusy);

            Close = new RelayCommand(o =>
            {
                _ioc.ApplicationMessenger.Send(new CloseFullscreenMessage(), _input.ActionInformation.ViewId);
            }, o => !IsBusy);

            // The parameter must be a UserCommentViewModel or the cast throws. The command acts as
            // a toggle: clicking the comment already shown reloads the plain document. Clicking a
            // different one first clears every selection, so at most one comment is selected at a
            // time.
            ViewMarkup = new RelayCommand(o =>
            {
                var responseViewModel = (UserCommentViewModel) o;

                // If the item is already selected, we unselect it, we go back to the initial document
                if (responseViewModel.Selected)
                {
                    responseViewModel.Selected = false;
                    var doc = new PDFDoc(_fullPath);
                    Preview = new PdfDocumentContainer(doc);
                }
                else
                {
                    // If some items are selected, we unselect ALL items so we are back to the original document
                    var isSelected = _initiatorComment.Selected ||
                                     ReviewerResponses.Any(i => i.Comment.Selected);
                    if (isSelected)
                    {
                        _initiatorComment.Selected = false;
                        foreach (var item in ReviewerResponses)
                        {
                            item.Comment.Selected = false;
                        }
                    }

                    // We recreate a document with ONLY the selected comment
                    var userDoc = new PDFDoc(_fullPath);
                    // A fresh PDFDoc is opened so earlier overlays do not accumulate. The
                    // comment's XFDF string is converted to an FDF document and merged in, and the
                    // new container replaces and disposes the old preview.
                    userDoc.FDFUpdate(new FDFDoc(FDFDoc.CreateFromXFDF(responseViewModel.Markup)));
                    Preview = new PdfDocumentContainer(userDoc);
                    responseViewModel.Selected = true;
                }
            }, o => !IsBusy);

            // The parameter must be a boxed (int, int) tuple of side and width. Side 0 updates the
            // left panel and 1 the right panel; any other side changes no local panel but is still
            // passed to the unit of work. CanExecute always returns true, so this runs even while
            // another operation keeps the view busy.
            SidePanelSizeChangedCommand = new RelayCommand(async o =>
            {
                (var side, var desiredWidth) = ((int, int)) o;

                OperationStarted();
                try
                {
                    if (side == 0)
                    {
                        ReviewPanel.LeftPanel.DesiredWidth = desiredWidth;
                    }
                    else if (side == 1)
                    {
                        ReviewPanel.RightPanel.DesiredWidth = desiredWidth;
                    }

                    await _ioc.ReviewPanelSizeChangedUow(new ReviewPanelSizeChangedUowInput(
                    side,
                    desiredWidth,
                    _input.Connection,
                    _input.CancellationToken)).Run();
                }
                finally
                {
                    OperationEnded();
                }
            }, o => true);

            ReviewPanel = _ioc.ViewManager.ViewState(_input.ActionInformation.ViewId).ReviewPanel;
        }
        #endregion

        #region Delegated Properties
        public bool AllowAutoselect => true;
        public bool SupportsMultiple => false;
        public ActionInformation ActionInformation => _input.ActionInformation;
        public System.Collections.Generic.IList<ActionTaskItem> Items => _input.Items;

        public bool IsFinalAction => false;

        public string Filename
        {
            get { return _filename; }
            private set { _filename = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The previous container is disposed before the new one is stored. A container handed to
        /// this property is therefore owned by it and must not be used after it is replaced.
        /// </summary>
        public PdfDocumentContainer Preview
        {
            get { return _preview; }
            set
            {
                _preview?.Dispose();
                _preview = value;
                OnPropertyChanged();
            }
        }

        public ToolManager.ToolType SelectTool
        {
            get { return _selectTool; }
            set { _selectTool = value; OnPropertyChanged(); }
        }

        public UserCommentViewModel InitiatorComment
        {
            get { return _initiatorComment; }
            set { _initiatorComment = value; OnPropertyChanged(); }
        }

        public ObservableCollection<ReviewerResponseViewModel> ReviewerResponses { get; } = new ObservableCollection<ReviewerResponseViewModel>();

        public ReviewPanelDto ReviewPanel { get { return _reviewPanel; } private set { _reviewPanel = value; OnPropertyChanged(); } }
        #endregion

        #region Commands
        public System.Windows.Input.ICommand ViewMarkup { get; }
        public System.Windows.Input.ICommand SidePanelSizeChangedCommand { get; }
        public System.Windows.Input.ICommand ShowFullscreen { get; }
        public System.Windows.Input.ICommand Close { get; }
        public System.Windows.Input.ICommand Next { get; }
        public System.Windows.Input.ICommand Done { get; }
        #endregion

        #region Public Methods
        public async Task Initialise()
        {
            await RefreshImpl();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The comments are fetched first, then the old temporary file is removed and a new preview
        /// downloaded, and only then are bound properties set on the dispatcher. Exceptions from
        /// the comments fetch or the dispatcher call are logged and rethrown, and OperationEnded
        /// always runs.
        /// </summary>
        private async Task RefreshImpl()
        {
            OperationStarted();
            try
            {
                var getReviewCommentsResponse = await _ioc.GetReviewCommentsActionUow(new GetReviewCommentsActionUowInput(
                    ActionInformation,
                    _input.Items.First(),
                    _input.Connection,
                    _input.CancellationToken)).Run();

                if (!string.IsNullOrWhiteSpace(_fullPath) && System.IO.File.Exists(_fullPath))
                {
                    // TryDeleteFile is synchronous, so this thread blocks while it waits between
                    // retries.
                    TryDeleteFile(_fullPath);
                }
                _fullPath = await GetPreview();

                await _dispatcherProvider.InvokeAsync(() =>
                {
                    // An empty path from a failed download leaves Preview null instead of failing
                    // the refresh.
                    Preview = !string.IsNullOrWhiteSpace(_fullPath) ? new PdfDocumentContainer(new PDFDoc(_fullPath)) : null;

                    Filename = getReviewCommentsResponse.DocumentFilename;
                    InitiatorComment = new UserCommentViewModel(
                        getReviewCommentsResponse.InitiatorComment.UserDisplayName,
                        getReviewCommentsResponse.InitiatorComment.Timestamp,
                        getReviewCommentsResponse.InitiatorComment.Markup,
                        getReviewCommentsResponse.InitiatorComment.Body);
                    // The collection is rebuilt on every refresh, and a null ReviewerResponses
                    // list from the service yields an empty collection.
                    ReviewerResponses.Clear();
                    if (getReviewCommentsResponse.ReviewerResponses != null)
                    {
                        foreach (var item in getReviewCommentsResponse.ReviewerResponses)
                        {
                            ReviewerResponses.Add(new ReviewerResponseViewModel(item.State,
                                new UserCommentViewModel(item.Comment.UserDisplayName, item.Comment.Timestamp,
                                    item.Comment.Markup, item.Comment.Body)));
                        }
                    }
                    // After loading, the pan tool is replaced by the select tool; any other tool
                    // is kept.
                    if (SelectTool == ToolManager.ToolType.Pan)
                    {
                        SelectTool = ToolManager.ToolType.SelectTool;
                    }
                }, System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
            }
            catch (Exception e)
            {
                Log.Warning($"{this}: Refresh failed");
                Log.Error(e.ToString());
                throw;
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Downloads the preview of the first task item into a new temporary file and returns its
        /// full path. Every exception, including cancellation, is logged and turned into an empty
        /// string. Callers must therefore check for an empty result rather than catch.
        /// </summary>
        private async Task<string> GetPreview()
        {
            try
            {
                var selectedItem = _input.Items.First();
                Log.Verbose($"{this}: Getting preview file for InstanceId: {selectedItem.InstanceId} ChildId: {selectedItem.ChildId} ChildName: {selectedItem.ChildName}");

                var directory = _input.Connection.Directory();

                var documentApiAddress = await directory.GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);

                using var documentApi = new DocumentsApi(
                    documentApiAddress,
                    _input.Connection.Identity(),
                    _ioc.CoreModel.Service().DisableSSLValidation);

                // Only the stream is used; the second element of the returned tuple is discarded.
                var (stream, _) = await documentApi.Preview(selectedItem.InstanceId, selectedItem.ChildId, _input.CancellationToken);

                // GetTempFileName creates a uniquely named empty file in the user's temp folder;
                // the directory is created only if it is missing.
                var file = new System.IO.FileInfo(System.IO.Path.GetTempFileName());
                if (file.Directory?.Exists != true)
                {
                    file.Directory?.Create();
                }

                // file.Create truncates the temporary file. The response stream is fully copied
                // and closed before the path is returned.
                using (var tempfileStream = file.Create())
                {
                    await stream.CopyToAsync(tempfileStream);
                    stream.Close();
                }

                return file.FullName;
            }
            catch (Exception e)
            {
                Log.Warning(this + ": Failed to get preview file");
                Log.Error(e.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// Deletes path if it exists and retries only on IOException; other exception types are
        /// thrown at once. The waits are the attempt number plus one, so 2, 3, 4, 5 and 6 seconds.
        /// That blocks for up to 20 seconds before a sixth failure is rethrown.
        /// </summary>
        private static void TryDeleteFile(string path)
        {
            var retryPolicy =
                Polly.Policy
                    .Handle<System.IO.IOException>()
                    .WaitAndRetry(5, retryAttempt => TimeSpan.FromSeconds(retryAttempt + 1));

            retryPolicy.Execute(() =>
            {
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
            });
        }
        #endregion

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The preview container is disposed before its temporary file is deleted. Calls with
        /// disposing false do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Preview?.Dispose();
                TryDeleteFile(_fullPath);
            }
        }
        #endregion
    }
}
