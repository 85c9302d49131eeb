/*
 * Backs a dialog for choosing a user from one of three lists, picked by UserListType: the users
 * from the availability, created or last-edited criteria items of a view. Every opening
 * repopulates the list in the background, but each type's response is fetched once and kept in a
 * field, so later openings only rebuild the entries. Entries are sorted by name and follow an
 * empty entry, and choosing a text entry sets Value.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class UserPickerViewModelInput
    {
        public UserListType UserListType { get; }
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public UserPickerViewModelInput(UserListType userListType, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            UserListType = userListType;
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }


    [IocType]
    internal class UserPickerViewModel : AbstractPickerViewModel, IUserPickerViewModel
    {
        private readonly IUserPickerViewModelAggregateService _ioc;
        private readonly UserPickerViewModelInput _input;
        /// <summary>
        /// These cache one response per type. Only the field matching the input's UserListType is
        /// ever filled, because that type is fixed at construction.
        /// </summary>
        private GetAvailabilityCriteriaItemsResponse _availabilityItems;
        private GetCreatedCriteriaItemsResponse _createdItems;
        private GetLastEditedCriteriaItemsResponse _lastEditedItems;
        private CriteriaItemValueDto _value;
        private IViewModel _selectedView;
        

        public CriteriaItemValueDto Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        public IViewModel SelectedView
        {
            get => _selectedView;
            set
            {
                _selectedView = value;
                if (value is TextCritieraItemDisplayValueViewModel view)
                {
                    Value = view.Value as CriteriaItemValueDto;
                }
                else if (value != null)
                {
                    Value = null;
                }
            }
        }

        public IList<IEmptyTextCriteriaItemDisplayValueViewModel> AvailableUsers { get; } = new ObservableCollection<IEmptyTextCriteriaItemDisplayValueViewModel>();

        public UserPickerViewModel(IUserPickerViewModelAggregateService ioc, UserPickerViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public override void ShowDialog()
        {
            IsOpen = true;
            // There is no emptiness check here, unlike the other pickers, because
            // SetAvailableUsers clears and rebuilds the list each time. The task is not awaited.
            Task.Run(() => PopulateList());
        }

        private async Task PopulateList()
        {
            OperationStarted();
            try
            {
                // A UserListType outside the three cases matches nothing, so the list is left as
                // it was.
                switch (_input.UserListType)
                {
                    case UserListType.Availability:
                        // The ?? keeps the first successful response. If the fetch throws, the
                        // field stays null and the next opening fetches again.
                        _availabilityItems = _availabilityItems ?? await _ioc.GetAvailabilityCriteriaItemsUow(new GetAvailabilityCriteriaItemsUowInput(_input.ViewId, _input.Connection, _input.CancellationToken)).Run();
                        await SetAvailableUsers(_availabilityItems.Users);
                        break;
                    case UserListType.Created:
                        _createdItems = _createdItems ?? await _ioc.GetCreatedCriteriaItemsUow(new GetCreatedCriteriaItemsUowInput(_input.ViewId, _input.Connection, _input.CancellationToken)).Run();
                        await SetAvailableUsers(_createdItems.Users);
                        break;
                    case UserListType.LastEdited:
                        _lastEditedItems = _lastEditedItems ?? await _ioc.GetLastEditedCriteriaItemsUow(new GetLastEditedCriteriaItemsUowInput(_input.ViewId, _input.Connection, _input.CancellationToken)).Run();
                        await SetAvailableUsers(_lastEditedItems.Users);
                        break;
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        private async Task SetAvailableUsers(Dictionary<long, string> users)
        {
            // A null user dictionary throws here. The finally block in PopulateList still ends the
            // operation, and the exception ends the background task.
            if (users == null)
            {
                throw new ArgumentNullException(nameof(users));
            }

            await _dispatcherProvider.InvokeAsync(() =>
            {
                // Clearing first stops repeated openings from duplicating entries, and adding the
                // empty entry before the sorted users keeps it first. For users {5: Zoe, 2: Adam}
                // the list becomes the empty entry, Adam (2), Zoe (5).
                AvailableUsers.Clear();
                AvailableUsers.Add(new EmptyUserTextCriteriaDisplayValueViewModel());
                // Sorting uses the default string comparer on names. OrderBy is stable, so users
                // with equal names keep the dictionary's enumeration order.
                foreach (KeyValuePair<long, string> valueEntry in users.OrderBy(x => x.Value))
                {
                    AvailableUsers.Add(new TextCritieraItemDisplayValueViewModel(new CriteriaItemValueDto
                    {
                        Id = valueEntry.Key,
                        Name = valueEntry.Value
                    }));
                }
            }, cancellationToken: _input.CancellationToken);
        }
    }
}
