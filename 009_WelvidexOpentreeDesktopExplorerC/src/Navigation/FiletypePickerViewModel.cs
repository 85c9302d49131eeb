/*
 * Lets the user pick one file type as a search criterion, loading the choices lazily through a
 * unit of work. FiletypePickerViewModelInput carries the view id, cluster connection and
 * cancellation token that the load needs. ShowDialog opens the picker and, only while
 * AvailableFileTypeItems is empty, starts PopulateList on a pool thread. PopulateList fetches the
 * file types and then adds one display item per entry on the dispatcher. Choosing an item through
 * SelectedView sets Value to that item's CriteriaItemValueDto.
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

    public class FiletypePickerViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }
        public FiletypePickerViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty Guid is rejected with ArgumentNullException naming viewId, in the same way
            // as a null connection.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));

            // The token is stored as given. PopulateList passes it to the unit-of-work input and
            // to the dispatcher call.
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class FiletypePickerViewModel : AbstractPickerViewModel, IFiletypePickerViewModel
    {
        public IList<IEmptyTextCriteriaItemDisplayValueViewModel> AvailableFileTypeItems { get; } = new ObservableCollection<IEmptyTextCriteriaItemDisplayValueViewModel>();
        public bool DialogClosed { get; private set; }

        private readonly IFiletypePickerViewModelAggregateService _ioc;
        private readonly FiletypePickerViewModelInput _input;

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
                // Only a TextCritieraItemDisplayValueViewModel yields a value. Any other non-null
                // view clears Value, and null leaves the last Value in place.
                if (_selectedView is TextCritieraItemDisplayValueViewModel textCritieraItemDisplayValueViewModel)
                {
                    // The as cast gives null when the item's Value is not a CriteriaItemValueDto,
                    // so Value is cleared in that case.
                    this.Value = textCritieraItemDisplayValueViewModel.Value as CriteriaItemValueDto;
                }
                else if (_selectedView != null)
                {
                    this.Value = null;
                }
            }
        }

        public FiletypePickerViewModel(IFiletypePickerViewModelAggregateService ioc, FiletypePickerViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public override void ShowDialog()
        {
            this.DialogClosed = false;
            IsOpen = true;
            // The emptiness check loads the list once per instance. Reopening after items have
            // arrived reuses them without another fetch.
            if (!this.AvailableFileTypeItems.Any())
            {
                // The returned task is not awaited, so ShowDialog returns at once while the fetch
                // runs on a pool thread.
                Task.Run(() => PopulateList());
            }
        }

        private async Task PopulateList()
        {
            // OperationStarted and OperationEnded bracket the work. The finally block runs the end
            // call even when the fetch throws or is cancelled.
            base.OperationStarted();
            try
            {
                GetFileTypeCriteriaItemsResponse availableFiletypes = await _ioc.GetFileTypeCriteriaItemsUow(new GetFileTypeCriteriaItemsUowInput(_input.ViewId, _input.Connection, _input.CancellationToken)).Run();
                // The collection is filled through the dispatcher, so the ObservableCollection
                // changes on the dispatcher thread rather than the pool thread.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    // Each key of the FileTypes dictionary becomes an item whose Id is the key and
                    // whose Name is the mapped value. For example, key 7 mapped to "Report" gives
                    // Id 7 and Name "Report".
                    foreach (var fileTypeId in availableFiletypes.FileTypes.Keys)
                    {
                        this.AvailableFileTypeItems.Add(new TextCritieraItemDisplayValueViewModel(new CriteriaItemValueDto { Id = fileTypeId, Name = availableFiletypes.FileTypes[fileTypeId] }));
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
