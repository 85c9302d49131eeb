/*
 * Hosts the settings screen as a Metro-styled window whose bindings run against a settings view
 * model passed in through a small input object. The constructor sets the data context before
 * loading the XAML, then attaches the window to the application's main window when one is
 * available.
 */
using Autofac.Extras.Bootstrap;
using MahApps.Metro.Controls;
using System;
using System.Windows;

namespace Welvidex.Opentree.Desktop
{
    public class SettingsViewInput
    {
        public ISettingsViewModel ViewModel { get; }

        public SettingsViewInput(ISettingsViewModel viewModel)
        {
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }
    }

    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    [IocType]
    public partial class SettingsView : MetroWindow, ISettingsView
    {
        private readonly SettingsViewInput _input;

        public SettingsView(SettingsViewInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
            DataContext = input.ViewModel;
            InitializeComponent();

            var mainWindow = System.Windows.Application.Current.MainWindow;

            // Ownership is skipped when there is no main window yet, when this window is itself
            // the main window, or when the main window is not initialized.
            if (mainWindow != null && mainWindow != this && mainWindow.IsInitialized)
            {
                Owner = mainWindow;
            }
        }

        object Common.IView.DataContext { get => DataContext; set => DataContext = value; }
    }
}
