/*
 * Backs a details side panel for the one document picked in an explorer view, exposing its fields
 * as bindable properties that raise change notifications. A selection arrives either from the
 * input's selected items in Initialise or from row-selection messages on the view's channel.
 * Either way the document goes to ShowDocumentDetails, which fetches the details through a unit of
 * work and copies them onto the properties. Calls can overlap, so each is numbered from the shared
 * _detailsRequest counter, and only the newest one may write properties, set the error flag or
 * reveal the panel. Navigating to a root, instance or folder node hides the panel, and Dispose
 * drops every messenger registration.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;
using Welvidex.Opentree.WebApi;
using Serilog;

namespace Welvidex.Opentree.Desktop
{

    [IocType]
    internal class DocumentDetailViewModel : AbstractViewModel, IDocumentDetailViewModel
    {
        #region Fields

        /// <summary>
        /// Supplies the messenger, the details unit of work, the keywords view model factory and
        /// the image list used throughout this class.
        /// </summary>
        private readonly IDocumentDetailViewModelAggregateService _ioc;
        private readonly DocumentDetailViewModelInput _input;

        /// <summary>
        /// The three flags work together: ShowDocumentDetail reads true only when a document is
        /// selected and its last load succeeded.
        /// </summary>
        private bool _documentSelected;
        private bool _isDocumentError;
        private bool _showDocumentDetail;

        private string _filename;
        private string _filetype;
        private string _extension;
        private string _reference;
        private DocumentEnumViewModel _superseded;
        private string _version;
        private DateTime _versionDateTime;
        private string _path;
        private string _intent;
        private string _fileType;
        private string _idlGroup;
        private string _numbering;
        private DocumentEnumViewModel _availability;
        private string _createdBy;
        private DateTime _createdDateTime;
        private string _editedBy;
        private DateTime _editedDateTime;
        private IKeywordsViewModel _keywords;
        /// <summary>
        /// Counts ShowDocumentDetails calls so that each call can tell whether a newer one has
        /// started since it began.
        /// </summary>
        private int _detailsRequest;
        #endregion

        #region Properties

        public SidePanelOwnership Ownership => SidePanelOwnership.SidePanel;

        public ISidePanelIdentifier PanelIdentifier => new DetailsSidePanelIdentifier();

        public bool DocumentSelected
        {
            get => _documentSelected;
            set
            {
                _documentSelected = value;
                OnPropertyChanged(nameof(DocumentSelected));
                // Raised as well because the ShowDocumentDetail getter also reads
                // _documentSelected, so bound views must re-read it.
                OnPropertyChanged(nameof(ShowDocumentDetail));
            }
        }

        public bool IsDocumentError
        {
            get => _isDocumentError;
            set
            {
                _isDocumentError = value;
                OnPropertyChanged(nameof(IsDocumentError));
            }
        }

        public bool ShowDocumentDetail 
        {
            // For example, a load succeeds (true) and then a folder is navigated to
            // (DocumentSelected false), so this reads false without the stored flag changing.
            get => _showDocumentDetail && _documentSelected;
            set
            {
                _showDocumentDetail = value;
                OnPropertyChanged(nameof(ShowDocumentDetail));
            }
        }

        public ISystemImageList ImageList { get; }

        public string Filename
        {
            get => _filename;
            set
            {
                _filename = value; 
                OnPropertyChanged(nameof(Filename));
            }
        }

        public string Extension
        {
            get => _extension;
            set
            {
                _extension = value;
                OnPropertyChanged(nameof(Extension));
            }
        }

        public string Filetype
        {
            get => _filetype;
            set
            {
                _filetype = value;
                OnPropertyChanged(nameof(Filetype));
            }
        }

        public string Reference
        {
            get => _reference;
            set
            {
                _reference = value;
                OnPropertyChanged(nameof(Reference));
            }
        }

        public DocumentEnumViewModel Superseded
        {
            get => _superseded;
            set
            {
                _superseded = value;
                OnPropertyChanged(nameof(Superseded));
            }
        }

        public string Version
        {
            get => _version;
            set
            {
                _version = value;
                OnPropertyChanged(nameof(Version));
            }
        }

        public DateTime VersionDateTime
        {
            get => _versionDateTime;
            set
            {
                _versionDateTime = value;
                OnPropertyChanged(nameof(VersionDateTime));
            }
        }

        public string Path
        {
            get => _path;
            set
            {
                _path = value;
                OnPropertyChanged(nameof(Path));
            }
        }

        public string Intent
        {
            get => _intent;
            set
            {
                _intent = value;
                OnPropertyChanged(nameof(Intent));
            }
        }

        public string FileType
        {
            get => _fileType;
            set
            {
                _fileType = value;
                OnPropertyChanged(nameof(FileType));
            }
        }

        public string IDLGroup
        {
            get => _idlGroup;
            set
            {
                _idlGroup = value;
                OnPropertyChanged(nameof(IDLGroup));
            }
        }

        public string Numbering
        {
            get => _numbering;
            set
            {
                _numbering = value;
                OnPropertyChanged(nameof(Numbering));
            }
        }

        public DocumentEnumViewModel Availability
        {
            get => _availability;
            set
            {
                _availability = value;
                OnPropertyChanged(nameof(Availability));
            }
        }

        public string CreatedBy
        {
            get => _createdBy;
            set
            {
                _createdBy = value;
                OnPropertyChanged(nameof(CreatedBy));
            }
        }

        public DateTime CreatedDateTime
        {
            get => _createdDateTime;
            set
            {
                _createdDateTime = value;
                OnPropertyChanged(nameof(CreatedDateTime));
            }
        }

        public string EditedBy
        {
            get => _editedBy;
            set
            {
                _editedBy = value;
                OnPropertyChanged(nameof(EditedBy));
            }
        }

        public DateTime EditedDateTime
        {
            get => _editedDateTime;
            set
            {
                _editedDateTime = value;
                OnPropertyChanged(nameof(EditedDateTime));
            }
        }

        public IKeywordsViewModel Keywords
        {
            get => _keywords;
            private set
            {
                _keywords = value;
                OnPropertyChanged(nameof(Keywords));
            }
        }

        #endregion

        #region Constructor

        public DocumentDetailViewModel(IDocumentDetailViewModelAggregateService ioc, DocumentDetailViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Only root, instance and folder nodes clear the selection; other node kinds leave the
            // current details and flags as they are.
            _ioc.ApplicationMessenger.Register<NodeNavigatedMessage>(this, input.ViewId, true, n => {
                    if (n.Node is IRootNode || n.Node is IInstanceNode || n.Node is IFolderNode)
                    {
                        DocumentSelected = false;
                    }
                }
            );

            // The handler is an async lambda, so the messenger does not await it. Quick changes of
            // selection can therefore overlap, and only the latest request decides what is shown.
            _ioc.ApplicationMessenger.Register<RowSelectionChangedMessage>(this, input.ViewId, true, async n =>
            {
                // Only the first document row counts, and other row kinds are ignored; with no
                // document row the panel hides but the old field values stay.
                var doc = n.RowItems.OfType<IDocumentRowItemViewModel>().FirstOrDefault();
                DocumentSelected = doc != null;
                if (DocumentSelected)
                {
                    await ShowDocumentDetails(doc.InstanceId, doc.Id);
                }
            });

            // Requests the small-size system image list.
            ImageList = _ioc.SystemImageList(new SystemImageListInput(SystemImageListSize.Small));
        }
        #endregion

        /// <summary>
        /// Loads details for the first document among the input's selected items, if there is one.
        /// </summary>
        public async Task Initialise()
        {
            // ShowDocumentDetails makes its own OperationStarted/OperationEnded pair, which runs
            // inside this outer pair.
            OperationStarted();
            try
            {
                var doc = _input.SelectedItems.Where(i => i.ObjectType == ObjectType.Document).FirstOrDefault();
                DocumentSelected = doc != null;
                if (DocumentSelected)
                {
                    // The document id here comes from the item's ChildId, while the selection
                    // handler passes the row's Id.
                    await ShowDocumentDetails(doc.InstanceId, doc.ChildId);
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        private async Task ShowDocumentDetails(long instanceId, long documentId)
        {
            OperationStarted();
            // Takes this call's number atomically. For example, call 1 starts, then call 2 starts,
            // then call 1 finishes: 1 differs from 2, so call 1 returns without touching any
            // property.
            var request = Interlocked.Increment(ref _detailsRequest);
            try
            {
                // Cleared before the fetch, so an earlier failure does not hide a later success.
                IsDocumentError = false;
                var documentDetails = await _ioc.GetDocumentDetailsUow(new GetDocumentDetailsUowInput(instanceId, documentId, _input.Connection, _input.CancellationToken)).Run();
                if (request != Volatile.Read(ref _detailsRequest))
                {
                    return;
                }

                Filename = documentDetails.Filename;
                // A blank or whitespace filename gets ".blank"; otherwise "plan.pdf" gives ".pdf"
                // and "README" gives an empty string.
                Extension = !string.IsNullOrWhiteSpace(Filename) ? System.IO.Path.GetExtension(Filename) : ".blank";
                FileType = documentDetails.FileType;
                Reference = documentDetails.Reference;
                // The Superseded and Availability values are wrapped so they bind as
                // DocumentEnumViewModel objects.
                Superseded = new DocumentEnumViewModel(documentDetails.Superseded);
                Version = documentDetails.VersionName;
                VersionDateTime = documentDetails.VersionDateTime;
                Path = documentDetails.Path;
                Intent = documentDetails.Intent;
                IDLGroup = documentDetails.IDLGroup;
                Numbering = documentDetails.Numbering;
                Availability = new DocumentEnumViewModel(documentDetails.Availability);
                CreatedBy = documentDetails.CreatedBy;
                CreatedDateTime = documentDetails.CreatedByDateTime;
                EditedBy = documentDetails.EditedBy;
                EditedDateTime = documentDetails.EditedByDateTime;

                // The keywords view model is built through the dispatcher provider at normal
                // priority, using the input's cancellation token.
                var keywords = await _dispatcherProvider.InvokeAsync(() => _ioc.CreateKeywordsViewModel(new KeywordsViewModelInput(documentDetails.KeywordGroups, new KeywordUpdateCallback(), _input.CancellationToken)), System.Windows.Threading.DispatcherPriority.Normal, _input.CancellationToken);
                // Checked again because a newer selection may have started while this await was
                // pending.
                if (request != Volatile.Read(ref _detailsRequest))
                {
                    return;
                }
                // Assigned before Initialise so that bindings see the new keywords object while it
                // is still loading.
                Keywords = keywords;
                await Keywords.Initialise();
            }
            catch (Exception ex)
            {
                // A failure from a call that has already been superseded is logged but does not
                // flag an error for the document now shown.
                if (request == Volatile.Read(ref _detailsRequest))
                {
                    IsDocumentError = true;
                }
                Log.Warning("DocumentDetailViewModel: An error occurred whilst openning a document");
                Log.Error(ex.ToString());
            }
            finally
            {
                OperationEnded();
                // OperationEnded always runs, but the panel's visibility is set only by the newest
                // call, and only if it ended without error.
                if (request == Volatile.Read(ref _detailsRequest))
                {
                    ShowDocumentDetail = !IsDocumentError;
                }
            }

        }

        #region IDisposable

        public void Dispose()
        {
            // Standard dispose pattern; there is no finalizer work, so finalization is suppressed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drops both messenger handlers so that selection and navigation messages no
                // longer reach this instance.
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }

        #endregion
    }

    /// <summary>
    /// Holds an enum value as given, null included, so that views can bind to it as an object.
    /// </summary>
    public class DocumentEnumViewModel
    {
        public Enum Value { get; }

        public DocumentEnumViewModel(Enum value)
        {
            Value = value;
        }
    }
}
