/*
 * Backs a dialog for choosing a document version for a view, shown as a two-level tree of version
 * series and their versions. The first opening with an empty tree fetches the series in the
 * background and shows a wait text while loading. It adds one DocumentVersion node per series on
 * the dispatcher. Selecting a node exposes its Context as the selected view and its id and name as
 * Value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    public class VersionPickerViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public VersionPickerViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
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
    public class VersionPickerViewModel : AbstractPickerViewModel, IVersionPickerViewModel
    {
        private readonly IVersionPickerViewModelAggregateService _ioc;
        private readonly VersionPickerViewModelInput _input;
        private CriteriaItemValueDto _value;
        private bool _showWaitText;
        private IViewModel _selectedView;

        public bool DialogClosed { get; private set; }
        public bool ShowWaitText
        {
            get => _showWaitText;
            set
            {
                _showWaitText = value;
                OnPropertyChanged(nameof(ShowWaitText));
            }
        }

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
                // Only DocumentVersion nodes are accepted. Null or any other value returns early
                // and leaves both the selection and Value untouched.
                if (!(value is DocumentVersion selectedValue))
                {
                    return;
                }

                // The stored selection is the node's display Context, not the node itself, so the
                // getter returns a different object than the one that was set.
                _selectedView = selectedValue.Context;
                if (_selectedView is TextCritieraItemDisplayValueViewModel view)
                {
                    // If the context's Value is not a CriteriaItemValueDto, Value keeps its
                    // previous content.
                    if (view.Value is CriteriaItemValueDto criteriaValue)
                    {
                        Value = criteriaValue;
                    }
                }
                else if (value != null)
                {
                    // Reached only when the node's Context is null, because Context is declared as
                    // the tested type. Here value is never null, so Value is cleared.
                    Value = null;
                }
            }
        }

        public ICommand AcceptDialogCommand { get; }

        public IList<DocumentVersion> AvailableDocumentVersions { get; } = new ObservableCollection<DocumentVersion>();

        /// <summary>
        /// The class is public but its constructor is internal, so instances can be created only
        /// within this assembly.
        /// </summary>
        internal VersionPickerViewModel(IVersionPickerViewModelAggregateService ioc, VersionPickerViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public override void ShowDialog()
        {
            DialogClosed = false;
            IsOpen = true;
            if (!AvailableDocumentVersions.Any())
            {
                Task.Run(() => PopulateList());
            }
        }

        private async Task PopulateList()
        {
            // The wait text is raised before the operation starts and dropped after it ends in
            // finally, so it also disappears when the fetch fails.
            ShowWaitText = true;
            OperationStarted();
            try
            {
                var items = await _ioc.GetVersionCriteriaItemsUow(new GetVersionCriteriaItemsUowInput(_input.ViewId, _input.Connection, _input.CancellationToken)).Run();
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    // Each series becomes a top-level node, and the DocumentVersion constructor
                    // builds its children from the series' versions.
                    foreach (VersionSeriesDto version in items.VersionSeries)
                    {
                        AvailableDocumentVersions.Add(new DocumentVersion(version));
                    }
                }, cancellationToken: _input.CancellationToken);
            }
            finally
            {
                OperationEnded();
                ShowWaitText = false;
            }
        }
    }
}
