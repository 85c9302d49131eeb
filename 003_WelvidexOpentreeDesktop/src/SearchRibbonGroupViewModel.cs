/*
 * Holds the state of the search ribbon group for one view: a ShowCriteria toggle and a command
 * that asks the view, through the application messenger, to show or hide the search criteria
 * panel. A hide message for the view id resets ShowCriteria to false. Dispose unregisters this
 * instance, so that handler stops. Within this class ShowCriteria is set only by the hide handler;
 * the command itself only sends messages.
 */
using System;
using Welvidex.Opentree.Desktop.Common;
using Autofac.Extras.Bootstrap;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    internal class SearchRibbonGroupViewModel : AbstractViewModel, ISearchRibbonGroupViewModel, IDisposable
    {
        /// <summary>
        /// Each read returns a new header instance.
        /// </summary>
        public IRibbonGroupHeaderViewModel Header => new SearchRibbonGroupHeaderViewModel();

        private bool _isEnabled = true;
        public bool Enabled 
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }
        
        /// <summary>
        /// Starts false, and its setter raises a change notification on every set, even when the
        /// value is unchanged.
        /// </summary>
        private bool _showCriteria;
        public bool ShowCriteria 
        {
            get => _showCriteria;
            set
            {
                _showCriteria = value;
                OnPropertyChanged(nameof(ShowCriteria));
            }
        }
        public ICommand ShowCriteriaCommand { get; }

        private readonly ISearchRibbonGroupViewModelAggregateService _ioc;
        private readonly SearchRibbonGroupViewModelInput _input;

        public SearchRibbonGroupViewModel(
            ISearchRibbonGroupViewModelAggregateService ioc, SearchRibbonGroupViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            
            // Keeps the toggle in step when the panel is hidden from elsewhere.
            _ioc.ApplicationMessenger.Register(this, _input.ViewId, true, (HideSearchCriteriaPanelMessage n) =>
            {
                ShowCriteria = false;
                
            });
            
            // The parameter must be a bool; any other value sends nothing. Showing starts with
            // cleared criteria.
            ShowCriteriaCommand = new RelayCommand(o =>
            {
                // For example, true sends ShowSearchCriteriaPanelMessage(true) and false sends
                // HideSearchCriteriaPanelMessage, both tagged with the view id; the command is
                // disabled while IsBusy is true.
                if (o is bool v)
                {
                    if (v) _ioc.ApplicationMessenger.Send(new ShowSearchCriteriaPanelMessage(true), _input.ViewId);
                    else _ioc.ApplicationMessenger.Send(new HideSearchCriteriaPanelMessage(), _input.ViewId);
                }

            }, o => !IsBusy);
        }

        /// <summary>
        /// With disposing false nothing happens, since the only work here is releasing the
        /// messenger registration.
        /// </summary>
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
