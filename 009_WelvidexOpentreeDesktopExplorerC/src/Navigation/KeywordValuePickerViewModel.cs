/*
 * Backs a dialog for choosing one defined value of a keyword. The first opening with an empty list
 * starts a background load of the keyword's defined values for the view, and the values are added
 * on the dispatcher. Choosing an entry in the view sets Value to that entry's id and name.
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
    [IocType]
    internal class KeywordValuePickerViewModel : AbstractPickerViewModel, IKeywordValuePickerViewModel
    {
        private readonly IKeywordValuePickerViewModelAggregateService _ioc;
        private readonly KeywordValuePickerViewModelInput _input;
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

        /// <summary>
        /// A null selection leaves Value as it was, and any selection that is not a text display
        /// value clears Value.
        /// </summary>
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

        public IList<IEmptyTextCriteriaItemDisplayValueViewModel> AvailableKeywordValues { get; } = new ObservableCollection<IEmptyTextCriteriaItemDisplayValueViewModel>();

        public KeywordValuePickerViewModel(IKeywordValuePickerViewModelAggregateService ioc, KeywordValuePickerViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }


        /// <summary>
        /// Later openings reuse the loaded list, but a load that returned nothing leaves the list
        /// empty, so the next opening fetches again. The load task is started but not awaited, so
        /// the dialog shows before any values arrive.
        /// </summary>
        public override void ShowDialog()
        {
            DialogClosed = false;
            IsOpen = true;
            if (!AvailableKeywordValues.Any())
            {
                Task.Run(() => PopulateList());
            }
        }

        private async Task PopulateList()
        {
            // The finally block ends the operation even when the fetch throws or is cancelled.
            OperationStarted();
            try
            {
                var keywordCriteriaItems = await _ioc.GetKeywordCriteriaItemsUow(new GetKeywordCriteriaItemsUowInput(_input.ViewId, _input.KeywordId, _input.Connection, _input.CancellationToken)).Run();
                // Items are added through the dispatcher so the bound collection changes on its
                // thread, not on the thread-pool thread that ran the fetch. They appear in the
                // order DefinedValues enumerates them.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    foreach (KeyValuePair<long, string> valueEntry in keywordCriteriaItems.DefinedValues)
                    {
                        AvailableKeywordValues.Add(new TextCritieraItemDisplayValueViewModel(new CriteriaItemValueDto
                        {
                            Id = valueEntry.Key,
                            Name = valueEntry.Value
                        }));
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
