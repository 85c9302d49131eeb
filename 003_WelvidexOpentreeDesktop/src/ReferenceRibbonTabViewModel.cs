/*
 * Drives one reference ribbon tab for a view. Initialise subscribes to row selection changes for
 * the given view id, then fills Groups with a references group and a referenced-by group. Both
 * groups are built from that view id plus the connection and cancellation token carried in the
 * constructor input. Enabled is true only while the selection is exactly one document row. Dispose
 * unregisters this instance from the application messenger, so the subscription exists only
 * between Initialise and Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autofac.Extras.Bootstrap;
using System.Threading.Tasks;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;

namespace Welvidex.Opentree.Desktop
{
    [IocType]
    internal class ReferenceRibbonTabViewModel : AbstractViewModel, IReferenceRibbonTabViewModel, IDisposable
    {
        public IList<IRibbonGroupViewModel> Groups { get; } = new ObservableCollection<IRibbonGroupViewModel>();

        private bool _isSelected;
        public bool IsSelected 
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// Starts false, so the tab stays disabled until a selection message arrives.
        /// </summary>
        private bool _enabled;
        public bool Enabled 
        {
            get => _enabled;
            set
            {
                _enabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        private readonly IReferenceRibbonTabViewModelAggregateService _ioc;
        private readonly ReferenceRibbonTabViewModelInput _input;

        public ReferenceRibbonTabViewModel(IReferenceRibbonTabViewModelAggregateService ioc, ReferenceRibbonTabViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Initialise(Guid viewId)
        {
            // An empty view id is rejected before anything is registered or added.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            _ioc.ApplicationMessenger.Register(this, viewId, true, (RowSelectionChangedMessage n) =>
            {
                var documents = n.RowItems.OfType<IDocumentRowItemViewModel>().ToList();

                // Both counts matter: one document row plus one other row gives documents.Count 1
                // and RowItems.Count 2, so Enabled is false.
                Enabled = documents.Count == 1 && n.RowItems.Count == 1;
            }, true);
            
            // Groups is an observable collection, so the additions go through the dispatcher and
            // honour the input's cancellation token.
            await _dispatcherProvider.InvokeAsync(() =>
            {
                Groups.Add(_ioc.CreateReferencesGroupViewModel(new ReferencesRibbonGroupViewModelInput(viewId, _input.Connection, _input.CancellationToken)));
                Groups.Add(_ioc.CreateReferencedByGroupViewModel(new ReferencedByRibbonGroupViewModelInput(viewId, _input.Connection, _input.CancellationToken)));
            }, cancellationToken: _input.CancellationToken);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
