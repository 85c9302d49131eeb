/*
 * Backs a dialog for choosing a numbering system for a view. The input carries the view id,
 * connection and cancellation token. The first opening with an empty list starts a background
 * fetch of the view's numberings, and each id and name pair is added on the dispatcher as a text
 * display value. Selecting one of these entries sets Value.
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
    public class NumberingSystemPickerViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public NumberingSystemPickerViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id counts as missing and throws ArgumentNullException.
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
    internal class NumberingSystemPickerViewModel : AbstractPickerViewModel, INumberingSystemPickerViewModel
    {
        private readonly INumberingSystemPickerViewModelAggregateService _ioc;
        private readonly NumberingSystemPickerViewModelInput _input;
        private CriteriaItemValueDto _value;
        private IViewModel _selectedView;

        public bool DialogClosed { get; private set; }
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
                // A null selection leaves Value unchanged, and a view of another type clears it. A
                // text display value whose Value is not a CriteriaItemValueDto also sets Value to
                // null through the as cast.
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

        /// <summary>
        /// Unlike the keyword and template lists, this one is typed to the concrete text display
        /// value, and no empty entry is ever added.
        /// </summary>
        public IList<TextCritieraItemDisplayValueViewModel> AvailableNumberingSystems { get; } = new ObservableCollection<TextCritieraItemDisplayValueViewModel>();

        public NumberingSystemPickerViewModel(INumberingSystemPickerViewModelAggregateService ioc, NumberingSystemPickerViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public override void ShowDialog()
        {
            DialogClosed = false;
            IsOpen = true;
            // The fetch runs only while the list is empty, so reopening keeps the earlier result.
            // It is started without being awaited.
            if (!AvailableNumberingSystems.Any())
            {
                Task.Run(() => PopulateList());
            }
        }

        private async Task PopulateList()
        {
            OperationStarted();
            try
            {
                var numberingItems = await _ioc.GetNumberingCriteriaItemsUow(new GetNumberingCriteriaItemsUowInput(_input.ViewId, _input.Connection, _input.CancellationToken)).Run();
                // Adding on the dispatcher keeps changes to the bound collection off the
                // thread-pool thread that awaited the fetch.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    foreach (KeyValuePair<long, string> valueEntry in numberingItems.Numberings)
                    {
                        AvailableNumberingSystems.Add(new TextCritieraItemDisplayValueViewModel(new CriteriaItemValueDto
                        {
                            Id = valueEntry.Key,
                            Name = valueEntry.Value
                        }));
                    }
                }, cancellationToken: _input.CancellationToken);
            }
            finally
            {
                // Runs even when the fetch fails or is cancelled, so the operation is always
                // ended.
                OperationEnded();
            }
        }
    }
}
