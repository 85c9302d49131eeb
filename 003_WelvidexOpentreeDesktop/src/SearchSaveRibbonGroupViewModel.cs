/*
 * Drives the save part of the search ribbon for one view: it switches between showing the saved
 * search folder and the criteria panel, keeps a dirty flag, and forwards save, delete and rename
 * requests as messages keyed by the view id. Incoming messages set the state: adding criteria,
 * clearing the panel and a save response each recompute the flag and switch the view, a run can
 * only set the flag, and a saved-search property change records which saved search delete and
 * rename act on.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using System;
using System.Threading;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    internal class SearchSaveRibbonGroupViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public SearchSaveRibbonGroupViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            // Here a null connection is rejected as well as an empty view id.
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class SearchSaveRibbonGroupViewModel : AbstractViewModel, ISearchSaveRibbonGroupViewModel
    {
        private readonly ISearchSaveRibbonGroupViewModelAggregateService _ioc;
        private readonly SearchSaveRibbonGroupViewModelInput _input;

        private bool _showSearchFolder;

        /// <summary>
        /// The saved search last reported by SavedSearchPropertyChangedMessage; while it is null
        /// the delete and rename commands cannot execute.
        /// </summary>
        public ISearchPropertiesViewModel _properties;
        private bool _isDirty;

        private bool _isEnabled = true;

        public IRibbonGroupHeaderViewModel Header => new SearchSaveRibbonGroupHeaderViewModel();

        public bool Enabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        public bool ShowSearchFolder
        {
            get => _showSearchFolder;
            set
            {
                _showSearchFolder = value;
                OnPropertyChanged(nameof(ShowSearchFolder));
            }
        }

        public ICommand ShowSearchCommand { get; }

        public ICommand SaveSearchCriteriaCommand { get; }

        public ICommand DeleteSearchCriteriaCommand { get; }

        public ICommand RenameSearchCriteriaCommand { get; }

        public SearchSaveRibbonGroupViewModel(ISearchSaveRibbonGroupViewModelAggregateService ioc, SearchSaveRibbonGroupViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Sets the property directly instead of calling ToggleSearchFolder, so handling this
            // message sends no further message.
            _ioc.ApplicationMessenger.Register<ShowSearchCriteriaPanelMessage>(this, _input.ViewId, true, _ => ShowSearchFolder = false);

            _ioc.ApplicationMessenger.Register<AddSearchCriteriaMessage>(this, _input.ViewId, true, n =>
            {
                // Dirty when the added criteria are null or have no conjunctions; criteria with
                // two conjunctions, for example, leave the flag false.
                _isDirty = n.CriteriaDto == null || n.CriteriaDto.Conjunctions.Count == 0;

                ToggleSearchFolder(false);
            });

            _ioc.ApplicationMessenger.Register<RunSearchMessage>(this, _input.ViewId, true, n =>
            {
                // A run can only raise the flag: after an add with conjunctions, a run with
                // ValueHasChanged true sets it, and a later run with false leaves it true until a
                // save response or a clear resets it.
                if (!_isDirty)
                {
                    _isDirty = n.ValueHasChanged;
                }
            });

            // A save response clears the flag and switches to the saved search folder.
            _ioc.ApplicationMessenger.Register<SaveNewSearchResponseMessage>(this, _input.ViewId, true, _ =>
            {
                _isDirty = false;

                ToggleSearchFolder(true);
            });

            _ioc.ApplicationMessenger.Register<SavedSearchPropertyChangedMessage>(this, _input.ViewId, true, n => _properties = n.SavedSearch);

            _ioc.ApplicationMessenger.Register<ClearSearchCriteriaPanelMessage>(this, _input.ViewId, true, _ =>
            {
                _isDirty = false;

                ToggleSearchFolder(false);
            });

            ShowSearchCommand = new RelayCommand(o =>
            {
                // Either boolean value switches the view that way; any other parameter is ignored.
                if (o is bool state)
                {
                    ToggleSearchFolder(state);
                }
            }, o => !IsBusy);

            SaveSearchCriteriaCommand = new RelayCommand(o =>
            {
                _ioc.ApplicationMessenger.Send<SaveSearchMessage>(new SaveSearchMessage(), _input.ViewId);
            }, o => !IsBusy);

            DeleteSearchCriteriaCommand = new RelayCommand(o =>
            {
                // Sends the saved search last reported; CanExecute stops bound controls from
                // invoking it while none is known or while busy.
                _ioc.ApplicationMessenger.Send<DeleteSavedSearchMessage>(new DeleteSavedSearchMessage(_properties), _input.ViewId);
            }, o => !IsBusy && _properties != null);

            RenameSearchCriteriaCommand = new RelayCommand(o =>
            {
                _ioc.ApplicationMessenger.Send<RenameSavedSearchMessage>(new RenameSavedSearchMessage(_properties == null, _properties), _input.ViewId);
            }, o => !IsBusy && _properties != null);
        }

        /// <summary>
        /// Assigns only on a real change, which avoids a redundant notification, but sends a
        /// message on every call: true asks for the saved search folder, false sends
        /// ShowSearchCriteriaPanelMessage with false.
        /// </summary>
        private void ToggleSearchFolder(bool state)
        {
            if (ShowSearchFolder != state)
            {
                ShowSearchFolder = state;
            }

            if (state)
            {
                _ioc.ApplicationMessenger.Send<ShowSearchFolderMessage>(new ShowSearchFolderMessage(), _input.ViewId);
            }
            else
            {
                _ioc.ApplicationMessenger.Send<ShowSearchCriteriaPanelMessage>(new ShowSearchCriteriaPanelMessage(false), _input.ViewId);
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
                // Drops this instance's messenger registrations made in the constructor.
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }
    }
}
