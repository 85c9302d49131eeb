/*
 * Lets the user pick one IDL group as a search criterion, loading the choices on first open.
 * IdlGroupPickerViewModelInput validates and carries the view id, connection and cancellation
 * token. ShowDialog opens the picker and starts PopulateList on a pool thread while
 * AvailableIdlGroup is empty. PopulateList fetches the groups once, keeps the response in a field
 * and adds the entries on the dispatcher. Selecting a display item through SelectedView sets Value
 * to its CriteriaItemValueDto.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Threading;

    public class IdlGroupPickerViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }
        public IdlGroupPickerViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id throws ArgumentNullException, as does a null connection. The token
            // is kept unchecked.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));

            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class IdlGroupPickerViewModel : AbstractPickerViewModel, IIdlGroupPickerViewModel
    {
        public IList<IEmptyTextCriteriaItemDisplayValueViewModel> AvailableIdlGroup { get; } = new ObservableCollection<IEmptyTextCriteriaItemDisplayValueViewModel>();
        public bool DialogClosed { get; private set; }

        private readonly IIdlGroupPickerViewModelAggregateService _ioc;
        private readonly IdlGroupPickerViewModelInput _input;
        /// <summary>
        /// Holds the fetched response for the life of this instance. A later PopulateList then
        /// builds the items from this cached result instead of running the unit of work again.
        /// </summary>
        private GetIdlGroupCriteriaItemsResponse _getIdlGroupCriteriaItemsResponse;

        private CriteriaItemValueDto _value;
        public CriteriaItemValueDto Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        private IViewModel _selectedView;
        public IViewModel SelectedView
        {
            get { return _selectedView; }
            set
            {
                _selectedView = value;
                // A TextCritieraItemDisplayValueViewModel sets Value from its inner value, and a
                // failed as cast gives null. Any other non-null view clears Value, and null leaves
                // Value unchanged.
                if (_selectedView is TextCritieraItemDisplayValueViewModel textCritieraItemDisplayValueViewModel)
                {
                    this.Value = textCritieraItemDisplayValueViewModel.Value as CriteriaItemValueDto;
                }
                else if (_selectedView != null)
                {
                    this.Value = null;
                }
            }
        }

        public IdlGroupPickerViewModel(IIdlGroupPickerViewModelAggregateService ioc, IdlGroupPickerViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public override void ShowDialog()
        {
            this.DialogClosed = false;
            IsOpen = true;
            // Items are requested only while the list is empty, so an open after a successful load
            // shows the existing items without reloading.
            if (!this.AvailableIdlGroup.Any())
            {
                // The task is started without being awaited, so opening is not blocked by the
                // fetch.
                Task.Run(() => PopulateList());
            }
        }

        private async Task PopulateList()
        {
            // The finally block pairs this call with OperationEnded even when the fetch throws or
            // the token cancels it.
            base.OperationStarted();
            try
            {
                // The unit of work runs only on the first call. Once the field is set, its
                // response is reused.
                if (_getIdlGroupCriteriaItemsResponse == null)
                {
                    _getIdlGroupCriteriaItemsResponse = await _ioc.GetIdlGroupCriteriaItemsUow(new GetIdlGroupCriteriaItemsUowInput(_input.ViewId, _input.Connection, _input.CancellationToken)).Run();
                }
                // Additions happen on the dispatcher thread, at normal priority, and honour the
                // same cancellation token.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    // Each key/value pair in IdlGroups becomes one item, with the key as Id and
                    // the value as Name. For example, the pair (12, "Finance") gives Id 12 and
                    // Name "Finance".
                    foreach (var idlGroup in _getIdlGroupCriteriaItemsResponse.IdlGroups)
                    {
                        this.AvailableIdlGroup.Add(new TextCritieraItemDisplayValueViewModel(new CriteriaItemValueDto { Id = idlGroup.Key, Name = idlGroup.Value }));
                    }
                }, DispatcherPriority.Normal, _input.CancellationToken);
            }
            finally
            {
                base.OperationEnded();
            }
        }
    }
}
