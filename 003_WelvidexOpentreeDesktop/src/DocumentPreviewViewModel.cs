/*
 * Drives a side-panel PDF preview that follows the selection in one explorer view. Messages
 * addressed to the input's view id say when a single document row is selected, when navigation
 * reaches a root, instance or folder node, and which PDF tool to use. A document selection calls
 * ShowDocument, which has GetDocumentPreviewUow download the preview to a temp file and then opens
 * that file as CurrentDocument on the dispatcher. Replacing, clearing or disposing the current
 * document deletes its temp file with retries. Commands move grid focus, retry the last preview
 * and save annotation edits back to the temp file, and none of them can run while IsBusy is true.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;
using Welvidex.Opentree.Desktop.PdfTron;
using static Welvidex.Opentree.Desktop.PdfTron.Tools.ToolManager;
using pdftron.PDF;
using pdftron.SDF;
using Polly;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    internal class DocumentPreviewViewModel : AbstractViewModel, IDocumentPreviewViewModel
    {
        #region Field
        private IDocumentPreviewViewModelAggregateService _ioc;
        private DocumentPreviewViewModelInput _input;
        /// <summary>
        /// Holds the last document row picked from a selection change, which RetryCommand reloads.
        /// It is null when zero rows, several rows or a non-document row are selected.
        /// </summary>
        private IDocumentRowItemViewModel _document;
        private string _filename;
        /// <summary>
        /// Holds the path of the temp file behind the latest preview. Annotation saves write to
        /// this file and Dispose deletes it.
        /// </summary>
        private string _filePath;
        private bool _hasError;
        private ToolType _selectTool;
        private PdfDocumentContainer _currentDocument;
        #endregion

        #region Properties
        public SidePanelOwnership Ownership => SidePanelOwnership.SidePanel;

        public ISidePanelIdentifier PanelIdentifier => new PreviewSidePanelIdentifier();

        public string Filename
        {
            get => this._filename;
            private set
            {
                this._filename = value;
                this.OnPropertyChanged();
            }
        }

        public PdfDocumentContainer CurrentDocument
        {
            get => this._currentDocument;
            // Assigning any value, including null, first disposes the previous container and then
            // deletes the file it was opened from. This is how each preview's temp file is removed
            // when the preview is replaced or cleared.
            set
            {
                if (this._currentDocument != null)
                {
                    // The file name has to be read before the container is disposed.
                    var document = this._currentDocument.Document.GetFileName();
                    this._currentDocument.Dispose();
                    TryDeleteFile(document);
                }

                this._currentDocument = value;
                this.OnPropertyChanged();
            }
        }

        public bool HasError
        {
            get => this._hasError;
            private set
            {

                this._hasError = value;
                this.OnPropertyChanged();
            }
        }

        public ToolType SelectTool
        {
            get => this._selectTool;
            set
            {
                this._selectTool = value;
                this.OnPropertyChanged();
            }
        }

        public ICommand PreviousCommand { get; }

        public ICommand NextCommand { get; }

        public ICommand RetryCommand { get; }

        public ICommand AnnotationModificationCommand { get; private set; }
        #endregion

        #region Constructor
        public DocumentPreviewViewModel(IDocumentPreviewViewModelAggregateService ioc, DocumentPreviewViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));

            // Saves incrementally to _filePath, the temp file the preview was opened from. The
            // command is enabled only while a document is loaded and nothing is busy.
            this.AnnotationModificationCommand = new RelayCommand(
                (o) => this.CurrentDocument?.Document?.Save(this._filePath, SDFDoc.SaveOptions.e_incremental),
                (o) => this.IsBusy == false && this.CurrentDocument != null);

            // Previous and Next do not load anything themselves. They only send a focus-change
            // message to the view with the same id.
            this.PreviousCommand = new RelayCommand(
                (o) => this._ioc.ApplicationMessenger.Send(new GridItemFocusChangeMessage(GridItemFocusDirection.Previous), this._input.ViewId),
                (o) => this.IsBusy == false);

            this.NextCommand = new RelayCommand(
                (o) => this._ioc.ApplicationMessenger.Send(new GridItemFocusChangeMessage(GridItemFocusDirection.Next), this._input.ViewId),
                (o) => this.IsBusy == false);

            this.RetryCommand = new RelayCommand(
                async (o) =>
                {
                    if (this._document != null)
                    {
                        await this.ShowDocument(this._document.InstanceId, this._document.Id);
                    }
                },
                (o) => this.IsBusy == false);

            // Reaching a root, instance or folder node clears the preview, and the CurrentDocument
            // setter then deletes its temp file.
            this._ioc.ApplicationMessenger.Register<NodeNavigatedMessage>(
                 this,
                 input.ViewId,
                 true,
                 (n) =>
                 {
                     if (n.Node is IRootNode || n.Node is IInstanceNode || n.Node is IFolderNode)
                     {
                         this.CurrentDocument = null;
                     }
                 },
                 false);

            this._ioc.ApplicationMessenger.Register<RowSelectionChangedMessage>(
                 this,
                 this._input.ViewId,
                 true,
                 async (n) =>
                 {
                     // Only a selection of exactly one row that is a document is previewed. For
                     // example, two selected rows or a single folder row both give null, which
                     // clears the preview.
                     this._document = n.RowItems.Count == 1 ? n.RowItems.OfType<IDocumentRowItemViewModel>().FirstOrDefault() : null;
                     if (this._document != null)
                     {
                         await this.ShowDocument(this._document.InstanceId, this._document.Id);
                     }
                     else
                     {
                         this.CurrentDocument = null;
                     }
                 },
                 false);

            // Keeps the chosen PDF tool in step with tool selections sent to this view.
            this._ioc.ApplicationMessenger.Register<PdfSelectToolMessage>(
                 this,
                 this._input.ViewId,
                 true,
                 n =>
                 {
                     this.SelectTool = n.ToolType;
                 },
                 false);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Shows the first Document-type item among the input's selected items, using its ChildId
        /// as the document id. With no document selected, the panel starts empty.
        /// </summary>
        public async Task Initialise()
        {
            this.OperationStarted();

            try
            {
                var views = _ioc.ViewMediator.OpenWindows;
                var selectedDocument = this._input.SelectedItems
                    .Where(i => i.ObjectType == Application.ObjectType.Document)
                    .FirstOrDefault();

                if (selectedDocument != null)
                {
                    await this.ShowDocument(selectedDocument.InstanceId, selectedDocument.ChildId);
                }
            }
            finally
            {
                this.OperationEnded();
            }
        }

        /// <summary>
        /// Each call resets HasError first, so a successful retry clears an earlier failure.
        /// Exceptions from the download or from opening the PDF are logged and leave HasError true
        /// instead of propagating.
        /// </summary>
        private async Task ShowDocument(long instanceId, long documentId)
        {
            this.OperationStarted();

            try
            {
                this.HasError = false;


                var filePath = await this._ioc.GetDocumentPreviewUow.Invoke(new GetDocumentPreviewUowInput(
                    instanceId,
                    documentId,
                    this._input.Connection,
                    this._input.CancellationToken)).Run();

                // The path and the document are assigned on the dispatcher, so the property-change
                // notifications and the PDFDoc construction run on that thread.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    this._filePath = filePath;
                    // A blank path yields no document, which still disposes the previous preview
                    // and deletes its file.
                    this.CurrentDocument = !string.IsNullOrWhiteSpace(filePath) ? new PdfDocumentContainer(new PDFDoc(filePath)) : null;

                    // The first document shown switches the tool from None to Pan; a tool chosen
                    // earlier is kept.
                    if (SelectTool == ToolType.None)
                    {
                        SelectTool = ToolType.Pan;
                    }

                }, System.Windows.Threading.DispatcherPriority.Normal, this._input.CancellationToken);
            }
            catch (Exception ex)
            {
                this.HasError = true;

                Log.Warning($"{this}: Preview Failed");
                Log.Error(ex.ToString());
            }
            finally
            {
                this.OperationEnded();
            }
        }

        /// <summary>
        /// Deletes a file that may still be in use, retrying on any exception. A missing file or a
        /// null path does nothing, because File.Exists returns false for both.
        /// </summary>
        static void TryDeleteFile(string path)
        {
            // Polly numbers retries from 1, so the waits are 2, 3, up to 11 seconds, 65 seconds
            // over ten retries. The waits block the calling thread, and if the eleventh attempt
            // also fails, its exception is rethrown to the caller.
            var retryPolicy = Policy.Handle<Exception>()
                                .WaitAndRetry(10, retryAttempt => TimeSpan.FromSeconds(retryAttempt + 1));

            retryPolicy.Execute(() =>
            {
                if (File.Exists(path)) File.Delete(path);
            });
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the current document, deletes the last temp file and unregisters this view
        /// model from the messenger, so selection and navigation messages stop reaching it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.CurrentDocument?.Dispose();

                TryDeleteFile(this._filePath);

                this._ioc.ApplicationMessenger.Unregister(this);
            }
        }

        #endregion
    }
}
