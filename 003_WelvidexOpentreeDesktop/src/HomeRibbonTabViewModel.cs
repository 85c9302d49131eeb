/*
 * Builds the home ribbon tab's groups for a view and relays the search panel's show and hide
 * messages as tab selection and deselection. The constructor only stores its dependencies.
 * Initialise must run before Groups has content or the relay handlers exist, and Dispose
 * unregisters those handlers.
 */
namespace Welvidex.Opentree.Desktop
{
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Threading;

    /// <summary>
    /// Input for the home ribbon tab view model.
    /// </summary>
    internal class HomeRibbonTabViewModelInput
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="HomeRibbonTabViewModelInput"/> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public HomeRibbonTabViewModelInput(IClusterModel connection, CancellationToken cancellationToken)
        {
            // The connection is required. The token may be default.
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Gets the cancellation token.
        /// </summary>
        public CancellationToken CancellationToken { get; }
    }

    /// <summary>
    /// Home ribbon tab view model.
    /// </summary>
    [IocType]
    internal class HomeRibbonTabViewModel : AbstractViewModel, IHomeRibbonTabViewModel
    {
        private readonly IHomeRibbonTabViewModelAggregateService _ioc;

        private readonly HomeRibbonTabViewModelInput _input;

        /// <summary>
        /// The tab starts out selected.
        /// </summary>
        private bool _isSelected = true;

        /// <summary>
        /// Initialises a new instance of the <see cref="HomeRibbonTabViewModel"/> class.
        /// </summary>
        /// <param name="ioc">The ioc.</param>
        /// <param name="input">The input.</param>
        public HomeRibbonTabViewModel(IHomeRibbonTabViewModelAggregateService ioc, HomeRibbonTabViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <inheritdoc/>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        /// <inheritdoc/>
        public IList<IRibbonGroupViewModel> Groups { get; } = new ObservableCollection<IRibbonGroupViewModel>();

        /// <summary>
        /// Initialise this instance.
        /// </summary>
        /// <param name="viewId">The view id.</param>
        /// <returns>A task.</returns>
        public async Task Initialise(Guid viewId)
        {
            // An empty view id is rejected, because every group and registration below is keyed by
            // it.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            OperationStarted();
            try
            {
                // Groups are added through the dispatcher at normal priority, using the tab's
                // cancellation token. The Add order (organise, clipboard, favourite, search, then
                // document) becomes the order of Groups.
                await _dispatcherProvider.InvokeAsync(
                    () =>
                    {
                        // Every group gets the same view id, connection and token, so all of them
                        // register and send under the same view key.
                        Groups.Add(_ioc.CreateOrganiseGroupViewModel(new OrganiseRibbonGroupViewModelInput(
                            viewId,
                            _input.Connection,
                            _input.CancellationToken)));
                        Groups.Add(_ioc.CreateClipboardViewModel(new ClipboardRibbonGroupViewModelInput(
                            viewId,
                            _input.Connection,
                            _input.CancellationToken)));
                        Groups.Add(_ioc.CreateFavouriteGroupViewModel(new FavouriteRibbonGroupViewModelInput(
                            viewId,
                            _input.Connection,
                            _input.CancellationToken)));
                        Groups.Add(_ioc.CreateSearchViewModel(new SearchRibbonGroupViewModelInput(
                            viewId,
                            _input.Connection,
                            _input.CancellationToken)));
                        // The document group is created through CreateOpenGroupViewModel with a
                        // DocumentRibbonGroupViewModelInput.
                        Groups.Add(_ioc.CreateOpenGroupViewModel(new DocumentRibbonGroupViewModelInput(
                            viewId,
                            _input.Connection,
                            _input.CancellationToken)));
                    },
                    DispatcherPriority.Normal,
                    _input.CancellationToken);

                // These are registered only after the groups are in place. If the dispatcher call
                // throws or is cancelled, both registrations are skipped and the finally block
                // still ends the operation.
                _ioc.ApplicationMessenger.Register<ShowSearchCriteriaPanelMessage>(this, viewId, true, _ =>
                {
                    _ioc.ApplicationMessenger.Send(new TabSelectedMessage(this), viewId);
                }, true);
                _ioc.ApplicationMessenger.Register<HideSearchCriteriaPanelMessage>(this, viewId, true, _ =>
                {
                    _ioc.ApplicationMessenger.Send(new TabDeselectedMessage(this), viewId);
                }, true);
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases allocated resources.
        /// </summary>
        /// <param name="disposing">Called from <see cref="Dispose()"/> when true.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes both relay handlers registered by Initialise.
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }
    }
}
