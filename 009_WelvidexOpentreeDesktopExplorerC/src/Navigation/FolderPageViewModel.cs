/*
 * Wizard page that builds the folder navigation view model for one view and keeps its mode in step
 * with the wizard's current page. FolderPageViewModelInput checks and carries the view id,
 * connection, context menu provider and cancellation token. Initalise creates the navigation view
 * model from that input on the dispatcher and then initialises it. AddedToWizardImpl subscribes to
 * the owner's property changes, so the owner must be set first. Dispose removes that subscription
 * and disposes the navigation view model.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Folder page view model input parameter.
    /// </summary>
    internal class FolderPageViewModelInput
    {
        /// <summary>
        /// Gets the context menu provider.
        /// </summary>
        public Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu.IContextMenuProvider ContextMenuProvider { get; }

        /// <summary>
        /// Gets the view identifier.
        /// </summary>
        public Guid ViewId { get; }

        /// <summary>
        /// Gets the connection model.
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Gets the cancellation token.
        /// </summary>
        public System.Threading.CancellationToken CancellationToken { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FolderPageViewModelInput"/> class.
        /// </summary>
        /// <param name="contextMenuProvider">The context menu provider.</param>
        /// <param name="viewId">The view identifier.</param>
        /// <param name="connection">The connection model.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public FolderPageViewModelInput(Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu.IContextMenuProvider contextMenuProvider, Guid viewId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty view id is rejected like a null argument, so every input carries a usable
            // view id.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ContextMenuProvider = contextMenuProvider ?? throw new ArgumentNullException(nameof(contextMenuProvider));
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    /// <inheritdoc cref="IFolderPageViewModel"/>
    [IocType]
    internal class FolderPageViewModel : AbstractWizardPageViewModel, IFolderPageViewModel
    {
        /// <summary>
        /// Aggregate factory service that creates the folder navigation view model.
        /// </summary>
        private readonly IFolderPageViewModelAggregateService _ioc;

        private readonly FolderPageViewModelInput _input;

        /// <summary>
        /// Kept in a field so Dispose can detach the same delegate instance it attached.
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;

        private IFolderNavigationViewModel _folderNavigation;

        /// <inheritdoc/>
        public IFolderNavigationViewModel FolderNavigation
        {
            get => _folderNavigation;
            set
            {
                _folderNavigation = value;
                OnPropertyChanged(nameof(FolderNavigation));
            }
        }

        /// <inheritdoc/>        
        public System.Windows.Input.ICommand SearchCommand { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FolderPageViewModel"/> class.
        /// </summary>
        /// <param name="ioc">Transient view model ioc</param>
        /// <param name="input">ioc input parameter</param>
        public FolderPageViewModel(IFolderPageViewModelAggregateService ioc, FolderPageViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // Executing jumps to the first search folder page in the owner's page list, so that
            // list must contain one or First throws. The command is disabled while the page is
            // busy.
            SearchCommand = new RelayCommand(o => Owner.GoToPage.Execute(Owner.Pages.OfType<ISearchFolderPageViewModel>().First()), o => !IsBusy);
        }

        /// <inheritdoc/>
        public async Task Initalise()
        {
            OperationStarted();
            try
            {
                // FolderNavigation is assigned inside the dispatcher callback, so the setter's
                // change notification is raised there and the property is set before the next line
                // reads it.
                await _dispatcherProvider.InvokeAsync(() => FolderNavigation = _ioc.CreateFolderNavigationViewModel(new FolderNavigationViewModelInput(_input.ContextMenuProvider, _input.ViewId, _input.Connection, _input.CancellationToken)), DispatcherPriority.Normal, _input.CancellationToken);
                FolderNavigation.Initialise();
            }
            finally
            {
                // Runs in finally so OperationStarted is always matched, even when creation or
                // initialisation throws or is cancelled.
                OperationEnded();
            }
        }

        /// <inheritdoc />
        protected override void AddedToWizardImpl()
        {
            _propertyChanged = (o, s) =>
            {
                if (s.PropertyName.Equals(nameof(Owner.CurrentPage), StringComparison.Ordinal))
                {
                    // Example: when the owner moves to this folder page the mode is
                    // FolderNavigation; when it moves to any other page, such as the search page,
                    // it is SearchCriteriaMode.
                    var mode = Owner.CurrentPage is IFolderPageViewModel ? FolderNavigationMode.FolderNavigation : FolderNavigationMode.SearchCriteriaMode;
                    // Null-conditional because the owner can change pages before Initalise has
                    // assigned FolderNavigation.
                    FolderNavigation?.SetMode(mode);
                }
            };
            Owner.PropertyChanged += _propertyChanged;
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // If AddedToWizardImpl never ran, the field is null and removing a null handler
                // changes nothing.
                Owner.PropertyChanged -= _propertyChanged;
                FolderNavigation?.Dispose();
            }
        }

        #endregion
    }
}
