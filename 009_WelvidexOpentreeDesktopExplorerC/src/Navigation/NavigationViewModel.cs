/*
 * Wizard-style view model holding three pages for one view: search folder, folder and search
 * criteria. Initialise creates and adds them through the dispatcher, shows the folder page and
 * initialises each page. It then registers messenger handlers scoped to the view id that switch
 * pages. GetHistory returns the folder or search history depending on the current page, and
 * Dispose unregisters the handlers and disposes the pages.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;

using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Shared by all three pages. An empty view id is rejected, reported as ArgumentNullException.
    /// </summary>
    internal class NavigationViewModelInput
    {
        public IContextMenuProvider ContextMenuProvider { get; }
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public NavigationViewModelInput(IContextMenuProvider contextMenuProvider, Guid viewId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty) throw new ArgumentNullException(nameof(viewId));

            this.ContextMenuProvider = contextMenuProvider ?? throw new ArgumentNullException(nameof(contextMenuProvider));
            this.ViewId = viewId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class NavigationViewModel : AbstractWizardViewModel, INavigationViewModel
    {
        private readonly INavigationViewModelAggregateService _ioc;
        private readonly NavigationViewModelInput _input;

        /// <summary>
        /// These stay null until the dispatcher step in Initialise has run. GetHistory and the
        /// message handlers read them.
        /// </summary>
        private IFolderPageViewModel _folderPage;
        private ISearchFolderPageViewModel _searchFolderPage;
        private ISearchCriteriaPageViewModel _searchCriteriaPage;

        public NavigationViewModel(INavigationViewModelAggregateService ioc, NavigationViewModelInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// OperationStarted and OperationEnded bracket the whole sequence. The finally block ends
        /// the operation even when a step throws or is cancelled.
        /// </summary>
        public async Task Initialise()
        {
            this.OperationStarted();
            try
            {
                // Page creation, the changes to Pages and the first page switch all happen inside
                // this one dispatcher call. The token is passed along, so cancelling it can stop
                // this step.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    _folderPage = _ioc.CreateFolderPageViewModel(
                        new FolderPageViewModelInput(
                            _input.ContextMenuProvider,
                            _input.ViewId,
                            _input.Connection, _input.CancellationToken));

                    _searchFolderPage = _ioc.CreateSearchFolderPageViewModel(
                        new SearchFolderPageViewModelInput(
                            _input.ContextMenuProvider,
                            _input.ViewId,
                            _input.Connection, _input.CancellationToken));

                    _searchCriteriaPage = _ioc.CreateSearchCriteriaPageViewModel(new SearchCriteriaPageViewModelInput(_input.ViewId, _input.Connection, _input.CancellationToken));

                    // Add order fixes the order of Pages: search folder first, then folder, then
                    // search criteria.
                    this.Pages.Add(_searchFolderPage);
                    this.Pages.Add(_folderPage);
                    this.Pages.Add(_searchCriteriaPage);

                    this.GoToPage.Execute(_folderPage);
                }, DispatcherPriority.Normal, _input.CancellationToken);

                // The pages initialise one at a time after the dispatcher step, so they are
                // already in Pages and the folder page is current when their data loads.
                await _folderPage.Initalise();
                await _searchFolderPage.Initalise();
                await _searchCriteriaPage.Initialise();

                // Handlers are registered only after all pages have initialised, so messages for
                // this view id sent earlier are not handled here. The show handler switches page
                // before giving the criteria page the folder history.
                _ioc.ApplicationMessenger.Register<ShowSearchCriteriaPanelMessage>(this, _input.ViewId, true, async (n) =>
                {
                    this.GoToPage.Execute(_searchCriteriaPage);
                    await _searchCriteriaPage.SetFolderNavigation(_folderPage.FolderNavigation);
                }, true);


                // Like the show handler, these call GoToPage directly, so the page has changed
                // before handlers registered later ask for the history.
                _ioc.ApplicationMessenger.Register<HideSearchCriteriaPanelMessage>(this, _input.ViewId, true, (n) =>
                {
                    this.GoToPage.Execute(_folderPage);
                }, true);

                _ioc.ApplicationMessenger.Register<ShowSearchFolderMessage>(this, _input.ViewId, true, (n) =>
                {
                    this.GoToPage.Execute(_searchFolderPage);
                }, true);
            }
            finally
            {
                this.OperationEnded();
            }
        }

        /// <summary>
        /// The folder page yields the folder history. The search folder and search criteria pages
        /// both yield the search folder history. Any other current page throws
        /// UnknownHistoryTypeException.
        /// </summary>
        public INavigationHistoryViewModel GetHistory()
        {
            if (this.CurrentPage is IFolderPageViewModel)
                return _folderPage.FolderNavigation;

            if (this.CurrentPage is ISearchFolderPageViewModel || this.CurrentPage is ISearchCriteriaPageViewModel)
                return _searchFolderPage.SearchFolderNavigation;

            throw new UnknownHistoryTypeException(); 
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unregistering comes first, so no page-switch handler runs against pages being disposed.
        /// Pages that do not implement IDisposable are left alone, and a call with false does
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _ioc.ApplicationMessenger.Unregister(this);

                foreach (var disposable in this.Pages.OfType<IDisposable>())
                    disposable.Dispose();
            }
        }
    }
}
