/*
 * Backs the preview tools ribbon group. Previous and Next move the grid focus, and Maximize and
 * Minimize open or close fullscreen for the document preview. The group learns what the side panel
 * shows only from messenger traffic on its view id. A start message carrying an
 * IDocumentPreviewViewModel enables all four commands, and any other task or a close disables
 * them. Here PreviewPaneToggled records the fullscreen state that the two screen commands set.
 */
using System;
using System.Windows.Input;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.Desktop.ExplorerControl.SidePanel;

using Welvidex.Opentree.Desktop.ExplorerControl;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Rejects only Guid.Empty, with ArgumentNullException. The connection and cancellation token
    /// are stored as given.
    /// </summary>
    internal class PreviewToolsRibbonGroupViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public PreviewToolsRibbonGroupViewModelInput(Guid viewId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Connection = connection;
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class PreviewToolsRibbonGroupViewModel : AbstractViewModel, IPreviewToolsRibbonGroupViewModel
    {
        private readonly IPreviewToolsRibbonGroupViewModelAggregateService _ioc;
        private readonly PreviewToolsRibbonGroupViewModelInput _input;

        /// <summary>
        /// A plain field with no change notification. The handlers that change it call
        /// CommandManager.InvalidateRequerySuggested so that WPF re-runs the Previous and Next
        /// CanExecute checks.
        /// </summary>
        private bool _canNavigate;
        private bool _enabled = true;
        private bool _previewPaneToggled;
        private bool _canPreviewPaneBeToggled;
        private IDocumentPreviewViewModel _previewPane;

        public IRibbonGroupHeaderViewModel Header => new PreviewToolsRibbonGroupHeaderViewModel();

        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        public bool PreviewPaneToggled
        {
            get => _previewPaneToggled;
            private set
            {
                _previewPaneToggled = value;
                OnPropertyChanged(nameof(PreviewPaneToggled));
            }
        }

        public bool CanPreviewPaneBeToggled
        {
            get => _canPreviewPaneBeToggled;
            private set
            {
                _canPreviewPaneBeToggled = value;
                OnPropertyChanged(nameof(CanPreviewPaneBeToggled));
                // The fullscreen commands' CanExecute reads this property, so WPF is asked to
                // query them again.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        public ICommand PreviousCommand { get; }

        public ICommand NextCommand { get; }

        public ICommand MaximizeScreenCommand { get; }

        public ICommand MinimizeScreenCommand { get; }

        public PreviewToolsRibbonGroupViewModel(IPreviewToolsRibbonGroupViewModelAggregateService ioc, PreviewToolsRibbonGroupViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Previous and Next only send a direction message for this view. Whatever handles
            // GridItemFocusChangeMessage moves the focus.
            PreviousCommand = new RelayCommand(o =>
            {
                _ioc.ApplicationMessenger.Send(new GridItemFocusChangeMessage(GridItemFocusDirection.Previous), _input.ViewId);
            }, o => !IsBusy && _canNavigate);

            NextCommand = new RelayCommand(o =>
            {
                _ioc.ApplicationMessenger.Send(new GridItemFocusChangeMessage(GridItemFocusDirection.Next), _input.ViewId);
            }, o => !IsBusy && _canNavigate);

            MaximizeScreenCommand = new RelayCommand(o =>
            {
                // Sends the preview view model captured from the latest start message.
                _ioc.ApplicationMessenger.Send(new OpenFullscreenMessage(_previewPane), _input.ViewId);
                PreviewPaneToggled = true;
            }, o => !IsBusy && CanPreviewPaneBeToggled);

            MinimizeScreenCommand = new RelayCommand(o =>
            {
                _ioc.ApplicationMessenger.Send(new CloseFullscreenMessage(), _input.ViewId);
                PreviewPaneToggled = false;
            }, o => !IsBusy && CanPreviewPaneBeToggled);

            _ioc.ApplicationMessenger.Register<SidePanelTaskStartMessage>(this, input.ViewId, true, 
                (n) =>
                {
                    // For example, a document preview task sets the property and _canNavigate to
                    // true and keeps the view model. A task view model clears both and drops the
                    // stored preview.
                    var previewPane = n.Task as IDocumentPreviewViewModel;

                    if (previewPane != null)
                    {
                        CanPreviewPaneBeToggled = true;
                        _previewPane = previewPane;
                        _canNavigate = true;
                    }
                    else
                    {
                        CanPreviewPaneBeToggled = false;
                        _previewPane = null;
                        _canNavigate = false;
                    }


                    // A non-preview task also ends any fullscreen state.
                    if (!CanPreviewPaneBeToggled)
                    {
                        PreviewPaneToggled = false;
                    }

                    CommandManager.InvalidateRequerySuggested();
                });

            _ioc.ApplicationMessenger.Register<SidePanelTaskCancelledMessage>(this, input.ViewId, true, 
                (n) =>
                {
                    CanPreviewPaneBeToggled = false; 
                    PreviewPaneToggled = false;
                });

            // Closing the side panel turns off navigation and fullscreen, then asks WPF to query
            // all commands again.
            _ioc.ApplicationMessenger.Register<SidePanelTaskCloseMessage>(this, input.ViewId, true, 
                (n) =>
                {
                    _canNavigate = false;
                    CanPreviewPaneBeToggled = false;
                    PreviewPaneToggled = false;
                    CommandManager.InvalidateRequerySuggested();
                });
        }
    }
}
