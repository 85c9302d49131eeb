/*
 * Ribbon group whose one command opens the settings window, or brings an open one to the front.
 * Each time it runs, the command creates a new settings view model on the dispatcher. It shows a
 * new settings view only when none of that type is open, then initialises the view model it
 * created. Enabled starts true and raises change notification when set.
 */
using System;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    internal class SettingsRibbonGroupViewModel : AbstractViewModel, ISettingsRibbonGroupViewModel
    {
        private readonly ISettingsRibbonGroupViewModelAggregateService _ioc;
        private readonly SettingsRibbonGroupViewModelInput _input;
        /// <summary>
        /// Starts true, so the group is usable until something disables it.
        /// </summary>
        private bool _isEnabled = true;
        /// <summary>
        /// Returns a new header instance on every read.
        /// </summary>
        public IRibbonGroupHeaderViewModel Header => new SettingsRibbonGroupHeaderViewModel();

        public bool Enabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        public SettingsRibbonGroupViewModel(
            ISettingsRibbonGroupViewModelAggregateService ioc,
            SettingsRibbonGroupViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The can-execute check blocks a second invocation while the busy state is set.
            SettingsCommand = new RelayCommand(
                async o =>
                {
                    OperationStarted();
                    try
                    {
                        var settingsViewModel = await _dispatcherProvider.InvokeAsync(
                            () => _ioc.CreateSettingsViewModel(
                                new SettingsViewModelInput(
                                    _input.ViewId,
                                    _input.Connection,
                                    input.CancellationToken)),
                            DispatcherPriority.Normal,
                            _input.CancellationToken);
                        // If a settings view is already open, it is brought to the front and the
                        // view model created above is not placed in a new view; Initialise runs on
                        // it either way.
                        if (_ioc.ViewMediator.IsViewOpen<ISettingsViewModel>())
                        {
                            _ioc.ViewMediator.BringToFront<ISettingsViewModel>();
                        }
                        else
                        {
                            _ioc.ViewMediator.ShowView(
                                _ioc.CreateSettingsView(new SettingsViewInput(settingsViewModel)));
                        }

                        // Initialise receives null and runs after the view is shown or brought
                        // forward.
                        await settingsViewModel.Initialise(null);
                    }
                    finally
                    {
                        OperationEnded();
                    }
                },
                o => !IsBusy);
        }

        public ICommand SettingsCommand { get; }
    }
}
