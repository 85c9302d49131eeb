/*
 * Builds the search ribbon tab for one view and ties its enabled and selected state to the search
 * criteria panel. Initialise takes the view id, adds the location, criteria, save and close groups
 * on the dispatcher, then registers for the panel show and hide messages. Showing enables and
 * selects the tab and sends a TabSelectedMessage, and hiding does the reverse with a
 * TabDeselectedMessage. The tab starts disabled and unselected until a show message arrives.
 * Dispose disposes the groups that are disposable, empties the list and drops the registrations.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Welvidex.Opentree.Desktop
{
    internal class SearchRibbonTabViewModelInput
    {
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public SearchRibbonTabViewModelInput(IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // This input has no view id; the id is given later to Initialise, which passes it into
            // each group's input.
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class SearchRibbonTabViewModel : AbstractViewModel, ISearchRibbonTabViewModel
    {
        private readonly ISearchRibbonTabViewModelAggregateService _ioc;
        private readonly SearchRibbonTabViewModelInput _input;
        private bool _isSelected;
        private bool _enabled;

        public bool Enabled
        {
            get => _enabled;
            private set
            {
                _enabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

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
        /// An ObservableCollection, so views bound to it see the groups as Initialise adds them and
        /// Dispose clears them.
        /// </summary>
        public IList<IRibbonGroupViewModel> Groups { get; } = new ObservableCollection<IRibbonGroupViewModel>();

        public SearchRibbonTabViewModel(ISearchRibbonTabViewModelAggregateService ioc, SearchRibbonTabViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Initialise(Guid viewId)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            // OperationStarted and OperationEnded bracket the work, and the finally block ends the
            // operation even if group creation, cancellation or registration throws.
            OperationStarted();

            try
            {
                // Groups are added on the dispatcher because bound controls observe the
                // collection; they go in the order location, criteria, save, close, and the
                // message registrations below happen only after the additions.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    Groups.Add(_ioc.CreateSearchLocationViewModel(new SearchLocationRibbonGroupViewModelInput(viewId, _input.Connection, _input.CancellationToken)));
                    Groups.Add(_ioc.CreateSearchCriteriaViewModel(new SearchCriteriaRibbonGroupViewModelInput(viewId, _input.Connection, _input.CancellationToken)));
                    Groups.Add(_ioc.CreateSearchFolderViewModel(new SearchSaveRibbonGroupViewModelInput(viewId, _input.Connection, _input.CancellationToken)));
                    Groups.Add(_ioc.CreateCloseSearchTabViewModel(new CloseSearchRibbonGroupViewModelInput(viewId, _input.Connection, _input.CancellationToken)));
                }, DispatcherPriority.Normal, _input.CancellationToken);

                _ioc.ApplicationMessenger.Register<ShowSearchCriteriaPanelMessage>(this, viewId, true, n =>
                {
                    // Enabled and IsSelected are both set before TabSelectedMessage goes out, so
                    // receivers see the tab already enabled and selected.
                    Enabled = true;

                    IsSelected = true;
                    _ioc.ApplicationMessenger.Send<TabSelectedMessage>(new TabSelectedMessage(this), viewId);
                }, true);

                _ioc.ApplicationMessenger.Register<HideSearchCriteriaPanelMessage>(this, viewId, true, n =>
                {
                    Enabled = false;

                    IsSelected = false;
                    _ioc.ApplicationMessenger.Send<TabDeselectedMessage>(new TabDeselectedMessage(this), viewId);
                }, true);
            }
            finally
            {
                OperationEnded();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only groups implementing IDisposable are disposed; the others are just removed
                // by Clear.
                foreach (var group in Groups)
                {
                    if (group is IDisposable instance)
                    {
                        instance.Dispose();
                    }
                }

                Groups.Clear();
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }
    }
}
