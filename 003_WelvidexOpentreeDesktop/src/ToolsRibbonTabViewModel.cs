/*
 * Builds the Tools ribbon tab for one view and switches it with the fullscreen content.
 * Initialise, called with the view id, adds the three PDF groups on the dispatcher and registers
 * the message handlers. Those handlers select and enable the tab only for review task or review
 * comments content. They add or remove a review workflow group and disable the other groups while
 * historic markup is shown. Changes in selection are announced with TabSelectedMessage or
 * TabDeselectedMessage, and Dispose unregisters the handlers and disposes each group that
 * implements IDisposable.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    internal class ToolsRibbonTabViewModelInput
    {
        public ToolsRibbonTabViewModelInput(Welvidex.Opentree.IClusterModel connection, CancellationToken cancellationToken)
        {
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }
    }

    [IocType]
    internal class ToolsRibbonTabViewModel : AbstractViewModel, IToolsRibbonTabViewModel, IDisposable
    {
        private readonly IToolsRibbonTabViewModelAggregateService _ioc;
        private readonly ToolsRibbonTabViewModelInput _input;

        private bool _isSelected;
        public bool IsSelected
        {
            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }

            get { return _isSelected; }
        }

        /// <summary>
        /// Last fullscreen content other than a document preview; null before any is opened and
        /// after close.
        /// </summary>
        public IDisplayFullscreenViewModel? FullscreenContent { get; private set; }

        public IList<IRibbonGroupViewModel> Groups { get; } = new ObservableCollection<IRibbonGroupViewModel>();

        private bool _isEnabled;
        public bool IsEnabled
        {
            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }

            get { return _isEnabled; }
        }

        public ToolsRibbonTabViewModel(
            IToolsRibbonTabViewModelAggregateService ioc,
            ToolsRibbonTabViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Initialise(Guid viewId)
        {
            // An empty id is rejected before any group is added or handler registered.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            await _dispatcherProvider.InvokeAsync(() =>
            {
                // Adding PDF Edit Group view model to the Tools tab
                Groups.Add(_ioc.CreatePDFEditGroupViewModel(
                    new Welvidex.Opentree.Desktop.PdfEditRibbonGroupViewModelInput(
                        viewId,
                        _input.Connection,
                        _input.CancellationToken)));

                // Adding PDF Illustrations Group view model to the Tools tab
                Groups.Add(_ioc.CreatePDFIllustrationsGroupViewModel(
                    new PdfIllustrationsRibbonGroupViewModelInput(
                        viewId, 
                        _input.Connection,
                        _input.CancellationToken)));

                // Adding PDF Text Group view model to the Tools tab
                Groups.Add(_ioc.CreatePDFTextGroupViewModel(
                    new PdfTextRibbonGroupViewModelInput(
                        viewId,
                        _input.Connection,
                        _input.CancellationToken)));
            },
            System.Windows.Threading.DispatcherPriority.Normal,
            _input.CancellationToken);

            // While review content is fullscreen, every group except the review workflow group is
            // disabled when markup history is shown and enabled again when it's hidden.
            _ioc.ApplicationMessenger.Register(this, viewId, true, (HistoricMarkupDisplayMessage n) =>
            {
                if (FullscreenContent is IReviewDocumentUserTaskViewModel || FullscreenContent is IReviewCommentsActionViewModel)
                {
                    foreach (IRibbonGroupViewModel group in Groups.Where(i => !(i is IReviewWorkflowRibbonGroupViewModel)))
                    {
                        group.Enabled = !n.Showing;
                    }
                }
            },
            true);

            _ioc.ApplicationMessenger.Register(this, viewId, true, (Welvidex.Opentree.Desktop.ExplorerControl.OpenFullscreenMessage n) =>
            {
                // Document previews are ignored entirely, so FullscreenContent and the tab state
                // stay as they were.
                if (n.FullscreenContent is IDocumentPreviewViewModel)
                {
                    return;
                }

                FullscreenContent = n.FullscreenContent;

                bool isSelectedPreviously = IsSelected;
                // Any content other than a review task or review comments deselects and disables
                // the tab.
                IsSelected = n.FullscreenContent is IReviewDocumentUserTaskViewModel || n.FullscreenContent is IReviewCommentsActionViewModel;
                IsEnabled = IsSelected;

                // All groups are enabled first, clearing any disabling left by earlier messages,
                // before the comments case disables the non-workflow groups again.
                foreach (IRibbonGroupViewModel group in Groups)
                {
                    group.Enabled = true;
                }

                if (n.FullscreenContent is IReviewDocumentUserTaskViewModel || n.FullscreenContent is IReviewCommentsActionViewModel)
                {
                    // A review workflow group is added only when none is present, so the close
                    // handler removing the first one found leaves none behind.
                    _dispatcherProvider.Invoke(() =>
                    {
                        if (!Groups.OfType<IReviewWorkflowRibbonGroupViewModel>().Any())
                            Groups.Add(_ioc.CreateReviewWorkflowGroupViewModel(
                                new Welvidex.Opentree.Desktop.ReviewWorkflowRibbonGroupViewModelInput(
                                    viewId,
                                    _input.Connection,
                                    _input.CancellationToken)));
                    }, System.Windows.Threading.DispatcherPriority.Normal);

                    // For review comments every group except the review workflow group is
                    // disabled; a review task leaves them enabled.
                    if (n.FullscreenContent is IReviewCommentsActionViewModel || n.FullscreenContent is IDocumentPreviewViewModel)
                    {
                        foreach (IRibbonGroupViewModel group in Groups.Where(i => !(i is IReviewWorkflowRibbonGroupViewModel)))
                        {
                            group.Enabled = false;
                        }
                    }
                }

                // Messages go out only when IsSelected actually changes, so a repeated open
                // doesn't announce the tab again.
                if (isSelectedPreviously != IsSelected)
                {
                    if (IsSelected)
                    {
                        _ioc.ApplicationMessenger.Send(new TabSelectedMessage(this), viewId);
                    }
                    else
                    {
                        _ioc.ApplicationMessenger.Send(new TabDeselectedMessage(this), viewId);
                    }
                }
            },
            true);

            // Ignored when nothing or a preview is fullscreen; otherwise it clears the content,
            // deselects and disables the tab, and removes the review workflow group on the
            // dispatcher.
            _ioc.ApplicationMessenger.Register(this, viewId, true, (Welvidex.Opentree.Desktop.ExplorerControl.CloseFullscreenMessage n) =>
            {
                if (FullscreenContent is IDocumentPreviewViewModel)
                {
                    return;
                }

                if (FullscreenContent == null)
                {
                    return;
                }

                bool isSelectedPreviously = IsSelected;
                FullscreenContent = null;

                IsSelected = false;
                IsEnabled = false;

                _dispatcherProvider.Invoke(() =>
                {
                    IReviewWorkflowRibbonGroupViewModel? item = Groups.OfType<IReviewWorkflowRibbonGroupViewModel>().FirstOrDefault();

                    if (item != null)
                    {
                        Groups.Remove(item);
                    }
                },
                System.Windows.Threading.DispatcherPriority.Normal);

                if (isSelectedPreviously != IsSelected)
                {
                    _ioc.ApplicationMessenger.Send(new TabDeselectedMessage(this), viewId);
                }
            },
            true);
            // Closing a side panel task always deselects and disables the tab but leaves
            // FullscreenContent and the groups unchanged.
            _ioc.ApplicationMessenger.Register(this, viewId, true, (Welvidex.Opentree.Desktop.ExplorerControl.SidePanel.SidePanelTaskCloseMessage n) =>
            {
                bool isSelectedPreviously = IsSelected;
                IsSelected = false;
                IsEnabled = false;

                if (isSelectedPreviously != IsSelected)
                {
                    _ioc.ApplicationMessenger.Send(new TabDeselectedMessage(this), viewId);
                }
            },
            true);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only groups that implement IDisposable are disposed, and the collection itself is not
        /// cleared.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _ioc.ApplicationMessenger.Unregister(this);

                foreach (var disposable in Groups.OfType<IDisposable>())
                {
                    disposable.Dispose();
                }
            }
        }
    }
}
