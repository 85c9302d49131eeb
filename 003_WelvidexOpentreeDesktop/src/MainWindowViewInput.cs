/*
 * Carries the main window's view model into the window and defines the ribbon main window that
 * uses it. The window takes the view model as its DataContext. Once loaded, it finds the ribbon
 * title bar named MainWindowTitleBar in its tree, exposes it through the read-only TitleBar
 * dependency property and forces a layout pass on it.
 */
using System;
using System.Windows;
using Autofac.Extras.Bootstrap;
using Fluent;
using Welvidex.Opentree.Desktop.Common;
using MahApps.Metro.Controls;

namespace Welvidex.Opentree.Desktop
{
    public class MainWindowViewInput
    {
        public IMainWindowViewModel ViewModel { get; }

        public MainWindowViewInput(IMainWindowViewModel viewModel)
        {
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }
    }

    #region Define Window

    [IocType]
    public partial class MainWindow : IMainWindowView, IRibbonWindow
    {
        #region Properties

        /// <summary>
        /// Registered read-only, so only this class, which holds the key, can set it; other code
        /// reads it through TitleBarProperty.
        /// </summary>
        private static readonly DependencyPropertyKey TitleBarPropertyKey =
            DependencyProperty.RegisterReadOnly("TitleBar", typeof(RibbonTitleBar), typeof(MainWindow), new PropertyMetadata());

        public static readonly DependencyProperty TitleBarProperty = TitleBarPropertyKey.DependencyProperty;

        public RibbonTitleBar TitleBar
        {
            get => (RibbonTitleBar)GetValue(TitleBarProperty);
            private set => SetValue(TitleBarPropertyKey, value);
        }

        object IView.DataContext { get => this.DataContext; set => this.DataContext = value; }

        #endregion

        private readonly MainWindowViewInput _input;

        #region Constructors

        public MainWindow(MainWindowViewInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));

            DataContext = input.ViewModel;

            // The title bar lookup waits for Loaded, when the element tree built by
            // InitializeComponent is in place.
            Loaded += MahMetroWindow_Loaded;

            InitializeComponent();
        }

        private void MahMetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            TitleBar = TreeHelper.FindChild<RibbonTitleBar>(this, "MainWindowTitleBar");
            (TitleBar as UIElement).InvalidateArrange();
            (TitleBar as UIElement).UpdateLayout();
        }

        #endregion
    }

    #endregion
}
