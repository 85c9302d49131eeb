/*
 * Search criteria page that keeps the list of criteria view models chosen for one view and turns
 * them into searches. Every handler is registered on the application messenger under the view id
 * during Initialise. The handlers add or remove criteria, run, clear, save or replay searches, and
 * show or hide the panel. Searches turn the criteria that have valid values into DTOs, run the
 * update-search unit of work and broadcast ShowSearchResultsMessage. A failed search falls back to
 * a path-only reset. A path criteria must be among the valid DTOs before any search runs, and
 * _index maps each available criteria to its view model. Dispose unregisters the page from the
 * messenger.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.WebApi;
using Newtonsoft.Json;
using Serilog;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Search criteria input parameter
    /// </summary>
    internal class SearchCriteriaPageViewModelInput
    {
        /// <summary>
        /// Get task view id
        /// </summary>
        public Guid ViewId { get; }

        /// <summary>
        /// Gets the connection model
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Gets the cancellation token.
        /// </summary>
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchCriteriaPageViewModelInput"/> class.
        /// </summary>
        /// <param name="viewId">The view identifier.</param>
        /// <param name="connection">The connection model.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public SearchCriteriaPageViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id is rejected like a null argument, because every message
            // registration and unit of work is keyed by it.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    /// <inheritdoc cref="ISearchCriteriaPageViewModel"/>
    [IocType]
    internal class SearchCriteriaPageViewModel : AbstractWizardPageViewModel, ISearchCriteriaPageViewModel
    {
        /// <summary>
        /// Aggregate service giving the messenger, unit of work factories, view model factories and
        /// the view-not-found handler.
        /// </summary>
        private readonly ISearchCriteriaPageViewModelAggregateService _ioc;

        private readonly SearchCriteriaPageViewModelInput _input;

        /// <inheritdoc />
        public System.Windows.Input.ICommand SearchCriteriaCommand { get; }

        /// <inheritdoc/>
        public IList<ICriteriaViewModel> SelectedCriterias { get; } = new ObservableCollection<ICriteriaViewModel>();

        /// <summary>
        /// Set from ColumnDefinitionMessage: null when the retrieval mode is None, otherwise the
        /// message's columns.
        /// </summary>
        private List<ColumnDefinition> _columns;

        /// <summary>
        /// Folder path criteria taken from the path criteria view model when it is added. Its
        /// SearchEnabled flag gates SearchCriteriaCommand, and its FolderPath gates searches in
        /// AddCriteria.
        /// </summary>
        private IFolderCriteriaItemViewModel _pathCriteria;

        /// <summary>
        /// Properties of the saved search currently loaded. When null, SaveSearch creates a new
        /// saved search; otherwise it updates this one by Id.
        /// </summary>
        private SearchProperties _searchProperties;

        /// <summary>
        /// True only while ResetSearch applies the path-only search, so a failure there does not
        /// start another reset.
        /// </summary>
        private bool _isResetting;

        /// <summary>
        /// Maps each available criteria to the view model it created, so adding the same criteria
        /// again reuses that view model instead of duplicating it.
        /// </summary>
        private readonly IDictionary<IAvailableCriteriaViewModel, ICriteriaViewModel> _index = new Dictionary<IAvailableCriteriaViewModel, ICriteriaViewModel>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchCriteriaPageViewModel"/> class.
        /// </summary>
        /// <param name="ioc">Transient view model ioc</param>
        /// <param name="input">ioc input parameter</param>
        public SearchCriteriaPageViewModel(ISearchCriteriaPageViewModelAggregateService ioc, SearchCriteriaPageViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // Can execute only when not busy and a path criteria exists with searching enabled.
            SearchCriteriaCommand = new RelayCommand(async o => await RunSearch(), o => !IsBusy && _pathCriteria != null && _pathCriteria.SearchEnabled);
        }

        /// <inheritdoc />
        public async Task Initialise()
        {
            OperationStarted();
            try
            {
                // Created on the dispatcher because AddCriteria ends up changing
                // SelectedCriterias, which the view can observe.
                await _dispatcherProvider.InvokeAsync(async () =>
                {
                    // The IocKey named after PathCriteriaDto selects the path criteria
                    // implementation. A null DTO is then passed, so the criteria starts with its
                    // default properties.
                    var pathCriteria = _ioc.CreateAvailableCriteriaViewModel(new AvailableCriteriaViewModelInput(_input.ViewId, new PathCriteriaDto(), false, true, _input.Connection, _input.CancellationToken), new IocKey(nameof(PathCriteriaDto)));
                    await AddCriteria(pathCriteria.ResolvedType, null);
                }, DispatcherPriority.Normal, _input.CancellationToken);

                _ioc.ApplicationMessenger.Register<NodeNavigatedMessage>(this, _input.ViewId, true, async n =>
                {
                    OperationStarted();
                    try
                    {
                        try
                        {
                            // Waits for the navigation to finish before showing the folder path.
                            // The flag passed on is true only when the navigation happened in
                            // search criteria mode.
                            await n.NavigationTask;
                            _pathCriteria?.ShowFolderPath(n.Node, n.NavigationMode == FolderNavigationMode.SearchCriteriaMode);
                        }
                        catch (Welvidex.Opentree.WebApi.WebApiFaultException<Welvidex.Opentree.Application.ViewNotFoundFault> ex)
                        {
                            // Only a view-not-found fault is handed to the handler; any other
                            // exception escapes the handler.
                            await _ioc.ViewNotFoundExceptionHandler.HandleException(ex);
                        }
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }, true);

                _ioc.ApplicationMessenger.Register<ColumnDefinitionMessage>(this, _input.ViewId, true, async n =>
                {
                    if (n.Mode == ColumnsRetrievalStatus.None)
                    {
                        _columns = null;
                    }
                    else
                    {
                        _columns = n.Columns;
                    }
                }, false);

                _ioc.ApplicationMessenger.Register<AddSearchCriteriaMessage>(this, _input.ViewId, true, async n =>
                {
                    OperationStarted();
                    try
                    {
                        // History is recorded after the add, so the serialized criteria include
                        // the new one when its values are valid.
                        await AddCriteria(n.AvailableCriteria, n.CriteriaDto);
                        if (n.IsNew)
                        {
                            _ioc.ApplicationMessenger.Send(new AddSearchCriteriaHistoryMessage(ToCriteriaDtoString()), _input.ViewId);
                        }
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }, true);

                _ioc.ApplicationMessenger.Register<RemoveSearchCriteriaMessage>(this, _input.ViewId, true, async n =>
                {
                    // A criteria that was never added is ignored, and this happens before the
                    // operation bracket is opened.
                    if (!_index.ContainsKey(n.AvailableCriteria))
                    {
                        return;
                    }

                    OperationStarted();
                    try
                    {
                        // Looked up, removed from the list and dropped from the index together on
                        // the dispatcher. The search then reruns with the remaining criteria.
                        await _dispatcherProvider.InvokeAsync(() =>
                        {
                            var criteria = _index[n.AvailableCriteria];
                            SelectedCriterias.Remove(criteria);
                            _index.Remove(n.AvailableCriteria);
                        }, DispatcherPriority.Normal, _input.CancellationToken);
                        await RunSearch();
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }, true);

                _ioc.ApplicationMessenger.Register<RunSearchMessage>(this, _input.ViewId, true, async n =>
                {
                    OperationStarted();
                    try
                    {
                        await RunSearch();
                        // The search always reruns, but only a changed value adds a history entry.
                        if (n.ValueHasChanged)
                        {
                            _ioc.ApplicationMessenger.Send(new AddSearchCriteriaHistoryMessage(ToCriteriaDtoString()), _input.ViewId);
                        }
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }, true);

                _ioc.ApplicationMessenger.Register<SaveSearchMessage>(this, _input.ViewId, true, async n =>
                {
                    OperationStarted();
                    try
                    {
                        await SaveSearch();
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }, true);

                _ioc.ApplicationMessenger.Register<ClearSearchCriteriaPanelMessage>(this, _input.ViewId, true, async n =>
                {
                    OperationStarted();
                    try
                    {
                        // Forgetting the loaded saved search makes the next save create a new one.
                        _searchProperties = null;
                        await ResetSearch();
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }, true);

                _ioc.ApplicationMessenger.Register<RunSavedSearchMessage>(this, _input.ViewId, true, n =>
                {
                    // Only records the saved search's properties so a later save updates it. This
                    // handler does not run a search.
                    _searchProperties = n.SavedSearch.Search.Properties;
                }, true);

                _ioc.ApplicationMessenger.Register<RunSearchCriteriaHistoryMessage>(this, _input.ViewId, true, async n =>
                {
                    OperationStarted();
                    try
                    {
                        // Read with the same serializer settings that ToCriteriaDtoString writes
                        // with. The DTOs are applied directly, and SelectedCriterias is left
                        // unchanged.
                        var criteria = JsonConvert.DeserializeObject<List<CriteriaDto>>(n.CriteriaDtoString, JsonSerializerConstants.State.WithObjectName);
                        await ApplySearch(criteria);
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }, true);

                _ioc.ApplicationMessenger.Register<ShowSearchCriteriaPanelMessage>(this, _input.ViewId, true, async n =>
                {
                    OperationStarted();
                    try
                    {
                        // Without ClearSearch the handler returns at once; the finally block still
                        // ends the operation.
                        if (!n.ClearSearch)
                        {
                            return;
                        }

                        // The reset comes first, so the history entry sent afterwards holds only
                        // the criteria that remain.
                        await ResetSearch();
                        _ioc.ApplicationMessenger.Send(new ClearSearchCriteriaPanelMessage(), _input.ViewId);
                        _ioc.ApplicationMessenger.Send(new AddSearchCriteriaHistoryMessage(ToCriteriaDtoString()), _input.ViewId);
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }, true);

                _ioc.ApplicationMessenger.Register<HideSearchCriteriaPanelMessage>(this, _input.ViewId, true, async n =>
                {
                    OperationStarted();
                    try
                    {
                        // Removes every criteria whose selector is not disabled, then asks the
                        // view to refresh.
                        await _dispatcherProvider.InvokeAsync(() => RemoveAllCriteria(), DispatcherPriority.Normal, _input.CancellationToken);
                        _ioc.ApplicationMessenger.Send(new RefreshMessage(), _input.ViewId);
                    }
                    finally
                    {
                        OperationEnded();
                    }
                }, true);
            }
            finally
            {
                // Matches the OperationStarted at the start of Initialise. The handlers registered
                // above each open their own bracket when they run.
                OperationEnded();
            }
        }

        /// <summary>
        /// Set the folder navigation associated with this search criteria page
        /// </summary>
        /// <param name="folderNavigation">folder navigation instance.</param>
        /// <remarks>The method shouldn't be part of the interface. 
        /// Kept as internal. 
        /// It's required to provide the folder navigation when the underlying folder page has been initializing considering the folder navigation (not the way around). </remarks>
        public async Task SetFolderNavigation(IFolderNavigationViewModel folderNavigation)
        {
            if (folderNavigation == null)
            {
                throw new ArgumentNullException(nameof(folderNavigation));
            }

            // the path criteria isn't part of the task report, only the folder navigation is triggeering a retrieval after the initialization of the folder navigation
            if (_pathCriteria != null && !ReferenceEquals(_pathCriteria.Navigation, folderNavigation))
            {
                // Nothing happens if no path criteria exists yet or it already uses this
                // navigation instance. Otherwise the navigation is attached and a search runs only
                // if the path criteria has a valid value.
                _pathCriteria.SetNavigation(folderNavigation);

                if (_pathCriteria.HasValidSearchValue())
                {
                    await RunSearch();
                }
            }
        }

        /// <summary>
        /// Add or update an existing criteria
        /// </summary>
        /// <param name="availableCriteria">Available criteria selection VM</param>
        /// <param name="criteriaDto">criteria Dto used to defined the criteria. It could be null to create a criteria with the default properties.</param>
        /// <returns>asynchronous task</returns>
        private async Task AddCriteria(IAvailableCriteriaViewModel availableCriteria, CriteriaDto criteriaDto)
        {
            if (availableCriteria == null)
            {
                throw new ArgumentNullException(nameof(availableCriteria));
            }

            // An existing entry is reused and only its DTO is replaced, so adding the same
            // available criteria twice keeps a single view model.
            if (!_index.TryGetValue(availableCriteria, out ICriteriaViewModel criteriaViewModel))
            {
                criteriaViewModel = await CreateNewICriteria(availableCriteria);
            }
            else
            {
                Log.Debug($"{this}: Criteria '{availableCriteria.GetType().Name}' is already in the list");
            }

            criteriaViewModel.SetCriteriaDto(criteriaDto);

            // Whichever path criteria view model was added last supplies _pathCriteria.
            if (criteriaViewModel is IPathCriteriaViewModel pathCriteria)
            {
                _pathCriteria = pathCriteria.PathCriteriaContainer.FolderPathCriteria;
            }

            // A search starts only when a folder path is known and the added criteria has valid
            // values. The path criteria added by Initialise therefore searches only once a folder
            // path has been set.
            if (!string.IsNullOrEmpty(_pathCriteria?.FolderPath) && criteriaViewModel.HasValidSearchValues())
            {
                await RunSearch();
            }
        }

        /// <summary>
        /// Create a new criteria
        /// </summary>
        /// <param name="availableCriteria">Available criteria selection VM</param>
        /// <returns>asynchronous task</returns>
        private async Task<ICriteriaViewModel> CreateNewICriteria(IAvailableCriteriaViewModel availableCriteria)
        {
            if (availableCriteria == null)
            {
                throw new ArgumentNullException(nameof(availableCriteria));
            }

            // For a path availability, an existing path criteria view model is reused so the list
            // never holds two of them. The reused instance is returned without an index entry for
            // this key.
            var criteriaViewModel = _index.Count > 0 && availableCriteria is IAvailabilityPathCriteriaViewModel ? _index.Values.FirstOrDefault(c => c is IPathCriteriaViewModel) : null;

            if (criteriaViewModel == null)
            {
                criteriaViewModel = await _dispatcherProvider.InvokeAsync(() =>
                {
                    // The IocKey is the runtime type name of the available criteria, so each
                    // availability type resolves its own criteria view model.
                    var key = new IocKey(availableCriteria.GetType().Name);
                    var input = new CriteriaViewModelInput(_input.ViewId, availableCriteria.Criteria, _input.Connection, _input.CancellationToken);
                    var instance = _ioc.CreateCriteriaViewModel(input, key).ResolvedType;
                    // Added to the observable list inside the dispatcher callback. The index entry
                    // is added only after the callback has completed.
                    SelectedCriterias.Add(instance);
                    return instance;
                }, DispatcherPriority.Normal, _input.CancellationToken);

                _index.Add(availableCriteria, criteriaViewModel);
            }

            return criteriaViewModel;
        }

        /// <summary>
        /// Remove all selected criteria
        /// </summary>
        private void RemoveAllCriteria()
        {
            // The key list is copied first because the loop removes entries from _index while it
            // runs. Example: with a disabled path criteria and an enabled size criteria, only the
            // size criteria is removed and its selector is unchecked.
            foreach (var criteria in _index.Keys.Where(key => !key.Selector.IsDisabled).ToList())
            {
                SelectedCriterias.Remove(_index[criteria]);
                criteria.Selector.IsChecked = false;
                _index.Remove(criteria);
            }
        }

        /// <summary>
        /// Clear all existing specialized criteria, and only keep the path criteria with its default properties
        /// </summary>
        private async Task ResetSearch()
        {
            OperationStarted();
            try
            {
                await _dispatcherProvider.InvokeAsync(() => RemoveAllCriteria(), DispatcherPriority.Normal, _input.CancellationToken);
                _searchProperties = null;
                // After the removal only criteria with disabled selectors remain; the first path
                // criteria among them is reset and searched if it has valid values.
                var pathCriteria = SelectedCriterias.OfType<IPathCriteriaViewModel>().FirstOrDefault();
                if (pathCriteria != null && pathCriteria.HasValidSearchValues())
                {
                    // Set before the search and cleared in finally, so ApplySearch skips its reset
                    // on failure even if this search throws.
                    _isResetting = true;
                    try
                    {
                        await ApplySearch(pathCriteria.Reset());
                    }
                    finally
                    {
                        _isResetting = false;
                    }
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Run the search, it the child is a path criteria
        /// </summary>
        /// <returns>asynchronous task</returns>
        private async Task RunSearch()
        {
            // Only criteria with valid values become DTOs. Example: if only a size criteria is
            // valid and the path criteria is not, no search is sent.
            var criteria = ToCriteraDto();
            if (criteria.Any(c => c is PathCriteriaDto))
            {
                await ApplySearch(criteria);
            }
        }

        /// <summary>
        /// Apply the given search criteria
        /// </summary>
        /// <param name="searchCriteria">search criteria</param>
        /// <returns>asynchronous task</returns>
        private async Task ApplySearch(params CriteriaDto[] searchCriteria)
        {
            await ApplySearch(searchCriteria.ToList());
        }

        /// <summary>
        /// Apply the given search criteria
        /// </summary>
        /// <param name="searchCriteria">search criteria</param>
        /// <returns>asynchronous task</returns>
        private async Task ApplySearch(IList<CriteriaDto> searchCriteria)
        {
            if (searchCriteria == null)
            {
                throw new ArgumentNullException(nameof(searchCriteria));
            }

            // An empty list returns before the busy bracket and calls no unit of work.
            if (!searchCriteria.Any())
            {
                return;
            }

            OperationStarted();
            try
            {
                if (searchCriteria.Any())
                {
                    var response = await _ioc.UpdateSearchCriteriaUow(new UpdateSearchCriteriaUowInput(searchCriteria, _input.ViewId, _input.Connection, _input.CancellationToken)).Run();
                    // The unit of work's tree, container state, statistics and current path state
                    // are broadcast to the view's listeners.
                    _ioc.ApplicationMessenger.Send(new ShowSearchResultsMessage(response.NavigationState.Tree, response.ContainerState, response.Statistics, response.CurrentPathState), _input.ViewId);
                }
            }
            catch (Exception ex)
            {
                Log.Warning($"{this}: Search Error");
                Log.Error(ex.ToString());
                // Any search failure resets to the path-only search. If that search also fails, no
                // further reset follows.
                if (!_isResetting)
                {
                    await ResetSearch();
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Save the search, as a new one or by updating the current saved search
        /// </summary>
        /// <returns>asynchronous task</returns>
        private async Task SaveSearch()
        {
            // Every selected criteria is saved, including those without valid values, unlike the
            // DTOs used for searching.
            var criteria = SelectedCriterias.Select(criteria => criteria.GetCriteriaDto()).ToList();
            if (_searchProperties == null)
            {
                // A new saved search always gets the name "Default Name". The response is
                // forwarded so other components can react to it.
                var response = await _ioc.CreateSaveSearchUow(new SaveNewSearchUowInput(_input.ViewId, "Default Name", criteria, _input.Connection, _input.CancellationToken)).Run();
                _ioc.ApplicationMessenger.Send(new SaveNewSearchResponseMessage(response), _input.ViewId);
            }
            else
            {
                await _ioc.UpdateSearchUow(new UpdateSearchUowInput(_searchProperties.Id, criteria, _input.Connection, _input.CancellationToken)).Run();
            }
        }

        /// <summary>
        /// Return selected criteria as a list of <see cref="CriteriaDto"/>.
        /// </summary>
        /// <returns>list containing all child criteria dtos.</returns>
        private IList<CriteriaDto> ToCriteraDto()
        {
            // Keeps list order and drops criteria whose values are not valid.
            return SelectedCriterias.Where(criteria => criteria.HasValidSearchValues()).Select(criteria => criteria.GetCriteriaDto()).ToList();
        }

        /// <summary>
        /// Return selected criteria as a JSON string.
        /// </summary>
        /// <returns>a json representation of selected criteria.</returns>
        /// <remarks>Specialized json serializer used to manage and save the object's name as a member.</remarks>
        private string ToCriteriaDtoString()
        {
            // These settings are the ones used when a history entry is read back, so the two must
            // stay the same.
            return JsonConvert.SerializeObject(ToCriteraDto(), JsonSerializerConstants.State.WithObjectName);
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
                // Unregisters this instance, which was the recipient in every Register call made
                // by Initialise.
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }

        #endregion
    }
}
