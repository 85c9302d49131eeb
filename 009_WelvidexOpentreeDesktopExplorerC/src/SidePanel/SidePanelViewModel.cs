/*
 * Holds the side panel state for one view. The view model listens on the application messenger,
 * registered with its view id. It shows a task's view model when a start message arrives and
 * clears it on complete, cancel or close. CurrentView and IsOpen raise change notifications for
 * binding, and replacing the current view disposes the old one only when the side panel owns it.
 * Dispose closes the panel and unregisters from the messenger.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.SidePanel
{
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Common;
    using System;
    using System.Threading;

    public class SidePanelViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Same checks as the navigation input: an empty view id or a null connection throws, and
        /// the token is stored as given.
        /// </summary>
        public SidePanelViewModelInput(Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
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
    internal class SidePanelViewModel : AbstractViewModel, ISidePanelViewModel
    {
        private readonly ISidePanelViewModelAggregateService _ioc;
        private readonly SidePanelViewModelInput _input;
        private bool _isOpen;
        private IDisplayInSidePanelViewModel _currentView;

        public bool IsOpen
        {
            get => _isOpen;
            // Raises the change notification even when the value is unchanged.
            set
            {
                _isOpen = value;
                OnPropertyChanged(nameof(IsOpen));
            }
        }

        public IDisplayInSidePanelViewModel CurrentView
        {
            get => _currentView;
            set
            {
                // Reassigning the view already shown does nothing, so that view is not disposed
                // while still on screen.
                if (_currentView == value)
                {
                    return;
                }
                // The outgoing view is disposed only when the panel owns it; views owned elsewhere
                // are left for their owner to release.
                if (CurrentView?.Ownership == SidePanelOwnership.SidePanel)
                {
                    if (CurrentView is System.IDisposable disp)
                    {
                        disp.Dispose();
                    }
                }
                _currentView = value;
                OnPropertyChanged(nameof(CurrentView));
            }
        }

        public SidePanelViewModel(ISidePanelViewModelAggregateService ioc, SidePanelViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Each registration passes the view id, which scopes the messages to this view's
            // panel. A start message opens the panel with the message's task; the other three
            // message types close it.
            _ioc.ApplicationMessenger.Register<SidePanelTaskStartMessage>(this, _input.ViewId, true, (n) => OpenSidePanel(n.Task), true);
            _ioc.ApplicationMessenger.Register<SidePanelTaskCompleteMessage>(this, _input.ViewId, true, (n) => CloseSidePanel(), true);
            _ioc.ApplicationMessenger.Register<SidePanelTaskCancelledMessage>(this, _input.ViewId, true, (n) => CloseSidePanel(), true);
            _ioc.ApplicationMessenger.Register<SidePanelTaskCloseMessage>(this, _input.ViewId, true, (n) => CloseSidePanel(), true);
        }

        private void OpenSidePanel(IDisplayInSidePanelViewModel displayInSidePanelView)
        {
            CurrentView = displayInSidePanelView;
            IsOpen = true;
        }

        /// <summary>
        /// Assigning null goes through the CurrentView setter, so a panel-owned view is disposed
        /// here.
        /// </summary>
        private void CloseSidePanel()
        {
            CurrentView = null;
            IsOpen = false;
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
                // Closing releases a panel-owned current view; unregistering afterwards stops
                // further messages from reopening the panel.
                CloseSidePanel();
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }
    }
}
