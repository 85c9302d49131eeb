/*
 * Backs one saved search in the list, including in-place editing of its name. SelectedCommand runs
 * the saved search through a unit of work and broadcasts the resulting components for the view id,
 * and pressing Enter or losing focus both submit a rename. Messages scoped to the view id switch
 * edit mode: a delete of this search or a property change on another search ends editing, and a
 * rename message sets it directly. Dispose unregisters the handlers.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Common;

    internal class SearchPropertiesViewModelInput
    {
        public Guid ViewId { get; }
        public SearchProperties Properties { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public SearchPropertiesViewModelInput(Guid viewId, SearchProperties properties, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty view id is rejected with ArgumentNullException, since every message this
            // view model sends or handles is keyed by it.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Properties = properties ?? throw new ArgumentNullException(nameof(properties));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class SearchPropertiesViewModel : AbstractViewModel, ISearchPropertiesViewModel
    {
        private readonly ISearchPropertiesViewModelAggregateService _ioc;
        private readonly SearchPropertiesViewModelInput _input;

        public SearchProperties Properties => _input.Properties;

        /// <summary>
        /// Searches start read-only. Editing is opened by a rename message or, for a newly saved
        /// search, by the list.
        /// </summary>
        private bool _isReadOnly = true;

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                // There is no equality check, so every set raises a change notification.
                _isReadOnly = value;
                OnPropertyChanged(nameof(IsReadOnly));
            }
        }

        public ICommand EnterKeyCommand { get; }

        public ICommand LostFocusCommand { get; }

        public ICommand SelectedCommand { get; }

        public SearchPropertiesViewModel(ISearchPropertiesViewModelAggregateService ioc, SearchPropertiesViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            SelectedCommand = new RelayCommand(async o =>
            {
                // The search is run by its Properties.Id, and the message is sent only after the
                // run completes.
                var components = await _ioc.RunSavedSearchUow(new RunSavedSearchUowInput(_input.ViewId, _input.Properties.Id, _input.Connection, _input.CancellationToken)).Run();

                _ioc.ApplicationMessenger.Send(new RunSavedSearchMessage(components), _input.ViewId);
            }, o => !IsBusy);
            // The edited text arrives as the command parameter, and a parameter that is not a
            // string becomes null and counts as blank.
            EnterKeyCommand = new RelayCommand(o => RenameSavedSearch(o as string), o => !IsBusy);
            LostFocusCommand = new RelayCommand(o => RenameSavedSearch(o as string), o => !IsBusy);

            _ioc.ApplicationMessenger.Register<DeleteSavedSearchMessage>(this, _input.ViewId, true, n =>
            {
                if (n.SavedSearch == this)
                {
                    IsReadOnly = true;
                }
            });

            _ioc.ApplicationMessenger.Register<RenameSavedSearchMessage>(this, _input.ViewId, true, n =>
            {
                if (n.SavedSearch == this)
                {
                    IsReadOnly = n.IsReadOnly;
                }
            });

            // A change on any other saved search ends editing here, so starting work on another
            // search closes this editor.
            _ioc.ApplicationMessenger.Register<SavedSearchPropertyChangedMessage>(this, _input.ViewId, true, n =>
            {
                if (n.SavedSearch != this)
                {
                    IsReadOnly = true;
                }
            });
        }

        private async Task RenameSavedSearch(string name)
        {
            OperationStarted();
            try
            {
                // Editing ends before the name check, so a blank or whitespace name closes the
                // editor and keeps the old alias without calling the server.
                IsReadOnly = true;

                if (string.IsNullOrWhiteSpace(name))
                {
                    return;
                }

                // The alias is changed on the same Properties object this view model holds, and
                // that object is then sent with the rename request.
                Properties.Alias = name;
                await _ioc.SetRenameFolderUow(new RenameSavedSearchUowInput(Properties, _input.Connection, _input.CancellationToken)).Run();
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
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }
    }
}
