/*
 * Builds the view ribbon tab for one view. Initialise adds four groups on the dispatcher: pane,
 * settings, current view and preview tools. It then initialises the pane group and subscribes to
 * fullscreen messages on the view's channel. Fullscreen document preview leaves only preview tools
 * groups enabled; any other fullscreen content disables the whole tab. Closing fullscreen
 * re-enables the tab and every group, and Dispose disposes each disposable group and empties the
 * list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl;

namespace Welvidex.Opentree.Desktop
{
    internal class ViewRibbonTabViewModelInput
    {
        /// <summary>
        /// This input carries no view id; Initialise takes it as an argument instead.
        /// </summary>
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public ViewRibbonTabViewModelInput(IClusterModel connection, CancellationToken cancellationToken)
        {
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class ViewRibbonTabViewModel : AbstractViewModel, IViewRibbonTabViewModel
    {
        private readonly IViewRibbonTabViewModelAggregateService _ioc;
        private readonly ViewRibbonTabViewModelInput _input;
        private bool _isSelected;
        /// <summary>
        /// Starts false; Initialise sets it true before adding groups.
        /// </summary>
        private bool _isEnabled;

        public IList<IRibbonGroupViewModel> Groups { get; } = new ObservableCollection<IRibbonGroupViewModel>();

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        public ViewRibbonTabViewModel(IViewRibbonTabViewModelAggregateService ioc, ViewRibbonTabViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Groups is never cleared here, so each call appends another four groups and calls
        /// Register again for both messages.
        /// </summary>
        public async Task Initialise(ISidePanelIdentifier rightPanelIdentifier, Guid viewId)
        {
            // An empty view id throws ArgumentNullException before the busy state is set.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            OperationStarted();
            try
            {
                IsEnabled = true;

                await _dispatcherProvider.InvokeAsync(
                    () =>
                    {
                        Groups.Add(
                            _ioc.CreatePaneGroupViewModel(
                                new PaneRibbonGroupViewModelInput(
                                    rightPanelIdentifier,
                                    viewId,
                                    _input.Connection,
                                    _input.CancellationToken)));
                        Groups.Add(
                            _ioc.CreateSettingsGroupViewModel(
                                new SettingsRibbonGroupViewModelInput(
                                    viewId,
                                    _input.Connection,
                                    _input.CancellationToken)));
                        Groups.Add(
                            _ioc.CreateCurrentViewGroupViewModel(
                                new CurrentViewRibbonGroupViewModelInput(
                                    viewId,
                                    _input.Connection,
                                    _input.CancellationToken)));
                        Groups.Add(
                            _ioc.CreateNavigateViewModel(
                                new PreviewToolsRibbonGroupViewModelInput(
                                    viewId,
                                    _input.Connection,
                                    _input.CancellationToken)));
                    },
                    DispatcherPriority.Normal,
                    _input.CancellationToken);

                // First throws InvalidOperationException if none of the groups implements
                // IPaneRibbonGroupViewModel.
                var paneGroup = Groups.OfType<IPaneRibbonGroupViewModel>().First();
                await paneGroup.Initialise();

                _ioc.ApplicationMessenger.Register<OpenFullscreenMessage>(
                    this,
                    viewId,
                    true,
                    n =>
                    {
                        // Fullscreen content that is not a document preview sets IsEnabled to
                        // false and returns, leaving each group's Enabled as it was.
                        if (!(n.FullscreenContent is IDocumentPreviewViewModel))
                        {
                            IsEnabled = false;
                            return;
                        }

                        IsEnabled = true;
                        foreach (var group in Groups)
                        {
                            group.Enabled = true;
                        }


                        // For a document preview, every group is first enabled and then all but
                        // the IPreviewToolsRibbonGroupViewModel groups are disabled, so only the
                        // preview tools stay on.
                        if (n.FullscreenContent is IDocumentPreviewViewModel)
                        {
                            foreach (var group in Groups.Where(i => !(i is IPreviewToolsRibbonGroupViewModel)))
                            {
                                group.Enabled = false;
                            }
                        }
                    },
                    true);

                _ioc.ApplicationMessenger.Register<CloseFullscreenMessage>(
                    this,
                    viewId,
                    true,
                    n =>
                    {
                        // Closing fullscreen restores the tab and every group, whatever the open
                        // message had disabled.
                        IsEnabled = true;
                        foreach (var group in Groups)
                        {
                            group.Enabled = true;
                        }
                    },
                    true);
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Dispose(true) releases the groups, and GC.SuppressFinalize follows the usual dispose
        /// pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The as-cast skips groups that are not IDisposable, and clearing afterwards drops
                // the tab's references to all of them.
                foreach (var vm in Groups)
                {
                    (vm as IDisposable)?.Dispose();
                }

                Groups.Clear();
            }
        }
    }
}
