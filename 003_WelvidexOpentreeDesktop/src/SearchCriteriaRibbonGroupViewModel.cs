/*
 * Lists the property and keyword search criteria available to one view, and applies criteria from
 * saved searches or from history to them. Navigating to a new node reloads the available criteria
 * and clears both lists. The lists are then built lazily, either when the user opens one or when
 * criteria are applied. Update makes sure both lists exist, then toggles every criteria item
 * according to whether a matching DTO is in the supplied list.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Welvidex.Opentree.WebApi;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    class SearchCriteriaRibbonGroupViewModel : AbstractViewModel, ISearchCriteriaRibbonGroupViewModel
    {
        private readonly ISearchCriteriaRibbonGroupViewModelAggregateService _ioc;

        private readonly SearchCriteriaRibbonGroupViewModelInput _input;

        /// <summary>
        /// This is null before any navigation and after navigating to a negative node id, and both
        /// show commands stay disabled while it is null.
        /// </summary>
        private GetAvailableSearchCriteriaResponse _availableSearchCriteriaResponse;

        public IRibbonGroupHeaderViewModel Header { get; } = new SearchCriteriaRibbonGroupHeaderViewModel();

        private bool _isEnabled = true;

        public IList<IAvailableCriteriaViewModel> PropertyCriteriaItems { get; } = new ObservableCollection<IAvailableCriteriaViewModel>();

        public IList<IAvailableCriteriaGroupViewModel> KeywordCriteriaItems { get; } = new ObservableCollection<IAvailableCriteriaGroupViewModel>();

        public bool Enabled { get => _isEnabled; set { _isEnabled = value; OnPropertyChanged(); } }

        /// <summary>
        /// It starts at -1, so a first navigation to node -1 is ignored as unchanged and the
        /// response stays null.
        /// </summary>
        private long _folderNodeId = -1;

        private bool _isPropertiesOpen;

        public bool IsPropertiesOpen { get => _isPropertiesOpen; set { _isPropertiesOpen = value; OnPropertyChanged(); } }
        private bool _isKeywordsOpen;

        public bool IsKeywordsOpen { get => _isKeywordsOpen; set { _isKeywordsOpen = value; OnPropertyChanged(); } }

        public ICommand NewCriteriaCommand { get; }

        public ICommand ShowPropertiesCriteriaListCommand { get; }

        public ICommand ShowKeywordsCriteriaListCommand { get; }

        public SearchCriteriaRibbonGroupViewModel(ISearchCriteriaRibbonGroupViewModelAggregateService ioc, SearchCriteriaRibbonGroupViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));

            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The property list is built only when it is empty, so reopening it keeps the existing
            // items and their selector state.
            ShowPropertiesCriteriaListCommand = new RelayCommand(async o => { if (PropertyCriteriaItems.Count == 0) await InitialisePropertyCriteria(); }, o => !IsBusy && _availableSearchCriteriaResponse != null);

            ShowKeywordsCriteriaListCommand = new RelayCommand(async o => { if (KeywordCriteriaItems.Count == 0) await InitialiseKeywordCriteria(); }, o => !IsBusy && _availableSearchCriteriaResponse != null);     

            NewCriteriaCommand = new RelayCommand(o => { _ioc.ApplicationMessenger.Send(new ClearSearchCriteriaPanelMessage(), _input.ViewId); }, o => !IsBusy);

            _ioc.ApplicationMessenger.Register<RunSearchCriteriaHistoryMessage>(this, _input.ViewId, true, async n =>
            {
                // History criteria arrive as a JSON string and are deserialized with the given
                // serializer settings, then applied with isNew false. A JSON null yields a null
                // list, which Update rejects.
                await Update(false, JsonConvert.DeserializeObject<List<CriteriaDto>>(n.CriteriaDtoString, JsonSerializerConstants.State.WithObjectName));
            }, true);

            _ioc.ApplicationMessenger.Register<RunSavedSearchMessage>(this, _input.ViewId, true, async n =>
            {
                await Update(true, n.SavedSearch.Search.Criteria);
            });

            _ioc.ApplicationMessenger.Register<NodeNavigatedMessage>(this, _input.ViewId, true, async n =>
            {
                // Navigating again to the same node does nothing, so the loaded lists are kept.
                if (_folderNodeId == n.Node.Id)
                {
                    return;
                }

                _folderNodeId = n.Node.Id;

                OperationStarted();

                try
                {
                    if (_folderNodeId >= 0)
                    {
                        // The request carries the view id, connection and token from the input,
                        // not the node id.
                        _availableSearchCriteriaResponse = await _ioc.GetAvailableSearchCriteriaUow(new GetAvailableSearchCriteriaUowInput(_input.ViewId, _input.Connection, _input.CancellationToken)).Run();
                    }
                    else
                    {
                        _availableSearchCriteriaResponse = null;
                    }

                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        PropertyCriteriaItems.Clear();
                        KeywordCriteriaItems.Clear();
                    }, cancellationToken: _input.CancellationToken);
                }
                finally
                {
                    OperationEnded();
                }
            }, true);
        }

        private async Task InitialisePropertyCriteria()
        {
            OperationStarted();

            try
            {
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    PropertyCriteriaItems.Clear();

                    foreach (var criteria in _availableSearchCriteriaResponse.PropertyCriteria)
                    {
                        // The runtime type name of the criteria is used as the IoC key, so each
                        // DTO type resolves to its own view model implementation.
                        var criteriaViewModel = _ioc.CreateAvailableCriteriaViewModel(new AvailableCriteriaViewModelInput(_input.ViewId, criteria, true, false, _input.Connection, _input.CancellationToken), new IocKey(criteria.GetType().Name)).ResolvedType;

                        // Availability path criteria are marked both checked and disabled.
                        if (criteriaViewModel is IAvailabilityPathCriteriaViewModel)
                        {
                            criteriaViewModel.Selector.IsDisabled = true;
                            criteriaViewModel.Selector.IsChecked = true;
                        }

                        PropertyCriteriaItems.Add(criteriaViewModel);
                    }
                }, cancellationToken: _input.CancellationToken);
            }
            finally
            {
                OperationEnded();
            }
        }

        private async Task InitialiseKeywordCriteria()
        {
            OperationStarted();

            try
            {
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    KeywordCriteriaItems.Clear();

                    foreach (var group in _availableSearchCriteriaResponse.KeywordCriteriaGroups)
                    {
                        // Each keyword in a group becomes its own criteria view model, resolved by
                        // runtime type name as the property criteria are. The group view model
                        // then wraps them under the group's name.
                        var keywordChildrenViewModels = group.Keywords.Select(criteria => _ioc.CreateAvailableCriteriaViewModel(new AvailableCriteriaViewModelInput(_input.ViewId, criteria, true, false, _input.Connection, _input.CancellationToken), new IocKey(criteria.GetType().Name)).ResolvedType).ToList();

                        var groupViewModel = _ioc.CreateAvailableCriteriaGroupViewModel(new AvailableCriteriaGroupViewModelInput(_input.ViewId, group.Name, keywordChildrenViewModels, _input.Connection, _input.CancellationToken));

                        KeywordCriteriaItems.Add(groupViewModel);
                    }
                }, cancellationToken: _input.CancellationToken);
            }
            finally
            {
                OperationEnded();
            }
        }

        private async Task Update(bool isNew, IEnumerable<CriteriaDto> criteriaDtoList)
        {
            // This check runs before OperationStarted, so a null list throws without starting an
            // operation.
            if (criteriaDtoList == null)
            {
                throw new ArgumentNullException(nameof(criteriaDtoList));
            }

            OperationStarted();

            try
            {
                // Lists are built here if they have not been opened yet. With no response loaded
                // they stay empty, and nothing below is toggled.
                if (PropertyCriteriaItems.Count == 0 && _availableSearchCriteriaResponse != null)
                {
                    await InitialisePropertyCriteria();
                }

                if (KeywordCriteriaItems.Count == 0 && _availableSearchCriteriaResponse != null)
                {
                    await InitialiseKeywordCriteria();
                }

                await _dispatcherProvider.InvokeAsync(() =>
                {
                    // Keyword items are flattened out of their groups and property items are
                    // appended, so a single loop covers both.
                    var allCriteriaItems = KeywordCriteriaItems.SelectMany(g => g.CriteriaItems).ToList();

                    allCriteriaItems.AddRange(PropertyCriteriaItems);

                    foreach (var criteria in allCriteriaItems)
                    {
                        // A DTO matches on exact runtime type, and a keyword DTO must also have
                        // the same keyword id. For example, with keyword DTOs for ids 5 and 9, the
                        // item for id 9 finds its DTO and the item for id 7 finds none. For any
                        // other type, the first DTO of that type is taken.
                        var criteriaDto = criteriaDtoList.FirstOrDefault(c => c.GetType() == criteria.Criteria.GetType() && (!(c is KeywordCriteriaDto keywordCriteriaDto) || ((KeywordCriteriaDto)criteria.Criteria).Keyword.KeywordId == keywordCriteriaDto.Keyword.KeywordId));

                        // Every item is toggled whether it matched or not. Unmatched items get
                        // false and a null DTO.
                        criteria.Selector.ToggleSearchCriteria(isNew, criteriaDto != null, criteriaDto);
                    }
                }, cancellationToken: _input.CancellationToken);
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
