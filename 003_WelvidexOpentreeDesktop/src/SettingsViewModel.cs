/*
 * Hosts the settings window: it shows one CurrentView at a time and keeps _history as a list of
 * pages to return to. A GotoSettingMessage addressed to this window's ViewId switches the page and
 * records the message's return page. BackToCommand walks back through that list, falling back to
 * the main menu. Initialise must run first, because it creates _mainSettingsPage, which is the
 * fallback for both paths. A LoggedOutMessage closes the window, and Closing unregisters every
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    internal class SettingsViewModel : AbstractViewModel, ISettingsViewModel, IClosingNotify
    {
        private readonly ISettingsViewModelAggregateService _ioc;
        private readonly SettingsViewModelInput _input;
        /// <summary>
        /// Null until Initialise completes. Until then the fallbacks in BackToCommand and the
        /// message handler yield null.
        /// </summary>
        private ISettingsMainMenuViewModel _mainSettingsPage;
        private IViewModel _currentView;

        public IViewModel CurrentView
        {
            get => _currentView;
            set
            {
                _currentView = value;
                OnPropertyChanged();
            }
        }

        public ICommand BackToCommand { get; }

        /// <summary>
        /// Holds return targets in arrival order. The handler's Contains check keeps it free of
        /// duplicates, and the main menu is never stored because it is the implicit bottom of the
        /// list.
        /// </summary>
        private readonly IList<IViewModel> _history = new List<IViewModel>();

        public SettingsViewModel(ISettingsViewModelAggregateService ioc, SettingsViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            BackToCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    // Trace: with history [A,B] and current C, removing C does nothing and B
                    // becomes current. The next press removes B, so A is current. The next leaves
                    // the list empty, so the main page is shown, the list is cleared and the
                    // command disables.
                    _history.Remove(CurrentView);

                    CurrentView = _history.LastOrDefault() ?? _mainSettingsPage;

                    // if main menu then clear history as we have reached our stack origin point
                    if (CurrentView is ISettingsMainMenuViewModel)
                    {
                        _history.Clear();
                    }
                    // Only container pages have a Refresh to call. Other pages are shown as they
                    // are.
                    if (CurrentView is ISettingsContainerViewModel vm)
                    {
                        await vm.Refresh();
                    }

                    // Forces WPF to re-query CanExecute, so the back button reflects the changed
                    // history at once.
                    CommandManager.InvalidateRequerySuggested();
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy && _history.Any());

            // Scoped to this window's ViewId, so other settings windows ignore these messages. A
            // null SelectedViewModel shows the main page.
            _ioc.ApplicationMessenger.Register<GotoSettingMessage>(this, _input.ViewId, true, n =>
            {
                OperationStarted();
                try
                {
                    CurrentView = n.SelectedViewModel ?? _mainSettingsPage;

                    // if main menu then clear history as we have reached our stack origin point
                    if (CurrentView is ISettingsMainMenuViewModel)
                    {
                        _history.Clear();
                    }
                    else if (n.ReturnViewModel != null && !_history.Contains(n.ReturnViewModel))
                    {
                        // The main-menu branch runs first, so reaching the main page clears
                        // history instead of recording a return target.
                        _history.Add(n.ReturnViewModel);
                    }

                    CommandManager.InvalidateRequerySuggested();
                }
                finally
                {
                    OperationEnded();
                }
            }, false);

            // Closing goes through the dispatcher, so the view is closed on the UI thread
            // whichever thread delivers the message.
            _ioc.ApplicationMessenger.Register<LoggedOutMessage>(this, true, n =>
            {
                _dispatcherProvider.Invoke(() =>
                {
                    _ioc.ViewMediator.CloseView(this);
                });
            }, true);
        }

        /// <summary>
        /// The main page is created on the dispatcher and navigated before any chosen category.
        /// CurrentView is set last, so the window shows a page that has already navigated. With no
        /// category, the main page is used, and if it is a settings container it is navigated a
        /// second time.
        /// </summary>
        public async Task Initialise(IViewModel selectedCategory)
        {
            OperationStarted();
            try
            {
                _mainSettingsPage = await _dispatcherProvider.InvokeAsync(
                    () => _ioc.CreateSettingsMainMenuViewModel(new SettingsMainMenuViewModelInput(_input.ViewId, _input.Connection, _input.CancellationToken)),
                    _input.CancellationToken);
                await _mainSettingsPage.NavigateTo();

                var currentPage = selectedCategory ?? _mainSettingsPage;

                // main page requires a nav call too in order to re-weave its views/vm's
                if (currentPage is ISettingsContainerViewModel vm) { await vm.NavigateTo(); }

                CurrentView = currentPage;
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Unregisters every handler, so a closed window stops reacting to navigation and logout.
        /// The close is never cancelled.
        /// </summary>
        public void Closing(CancelEventArgs e)
        {
            _ioc.ApplicationMessenger.Unregister(this);
        }
    }
}
