using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Expander control that toggles itself to display a header and its collapsible content
    /// </summary>
    /// <seealso cref="System.Windows.Controls.ContentControl" />
    public class ExpanderControl : ContentControl
    {
        public static readonly DependencyProperty HeaderProperty;
        public static readonly DependencyProperty IsExpandedProperty;
        public static readonly DependencyProperty ExpandCommandProperty;
        public static readonly DependencyProperty ExpandCommandParameterProperty;

        private ToggleButton           _toggleButton;
        private RoutedEventHandler     _loaded;
        private RoutedEventHandler     _unLoaded;
        private RoutedEventHandler     _onChecked;
        private RoutedEventHandler     _onUnChecked;

        /// <summary>
        /// The header content of the Expander control, this is still visible when content is not displayed
        /// </summary>
        /// <value>The header.</value>
        public FrameworkElement Header
        {
            get { return (FrameworkElement)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
        /// <summary>
        /// Defines if the control should be collapsed or expanded by default
        /// </summary>
        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }
        /// <summary>
        /// The command to be executed when the expand status is changed
        /// </summary>
        /// <value>The expand command.</value>
        public ICommand ExpandCommand
        {
            get { return (ICommand)GetValue(ExpandCommandProperty); }
            set { SetValue(ExpandCommandProperty, value); }
        }
        /// <summary>
        /// The command parameter when the Expand status is changed
        /// </summary>
        /// <value>The expand command parameter.</value>
        public object ExpandCommandParameter
        {
            get { return GetValue(ExpandCommandParameterProperty); }
            set { SetValue(ExpandCommandParameterProperty, value); }
        }

        static ExpanderControl()
        {
            HeaderProperty = DependencyProperty.RegisterAttached("Header", typeof(FrameworkElement), typeof(ExpanderControl), new FrameworkPropertyMetadata(null));
            // IsExpanded binds two-way by default, so the expanded state flows back to the bound
            // view model.
            IsExpandedProperty = DependencyProperty.RegisterAttached("IsExpanded", typeof(bool), typeof(ExpanderControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            ExpandCommandProperty = DependencyProperty.RegisterAttached("ExpandCommand", typeof(ICommand), typeof(ExpanderControl), new FrameworkPropertyMetadata(null));
            ExpandCommandParameterProperty = DependencyProperty.RegisterAttached("ExpandCommandParameter", typeof(object), typeof(ExpanderControl), new FrameworkPropertyMetadata(null));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(ExpanderControl), new FrameworkPropertyMetadata(typeof(ExpanderControl), FrameworkPropertyMetadataOptions.Journal));
        }

        /// <inheritdoc />
        public override void OnApplyTemplate()
        {
            // The template must contain a ToggleButton named "_toggleButton"; otherwise the cast
            // or AddHandler throws.
            _toggleButton   = (ToggleButton)Template.FindName("_toggleButton", this);
            // These delegates are created once per template application so that RemoveHandler
            // receives the same instances that AddHandler registered.
            _onChecked      = OnChecked;
            _onUnChecked    = OnUnChecked;

            _toggleButton.AddHandler(LoadedEvent, _loaded = OnLoaded, true);
            _toggleButton.AddHandler(UnloadedEvent, _unLoaded = OnUnloaded, true);

            base.OnApplyTemplate();
        }

        /// <summary>
        /// Called when [loaded].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is ToggleButton lb)
            {
                // Checked and Unchecked handlers are attached only while the button is loaded, and
                // handled events are included.
                lb.AddHandler(ToggleButton.CheckedEvent, _onChecked, true);
                lb.AddHandler(ToggleButton.UncheckedEvent, _onUnChecked, true);
            }
        }

        /// <summary>
        /// Called when [unloaded].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is ToggleButton lb)
            {
                // The Loaded handler stays, so the Checked handlers come back when the button is
                // loaded again.
                lb.RemoveHandler(ToggleButton.CheckedEvent, _onChecked);
                lb.RemoveHandler(ToggleButton.UncheckedEvent, _onUnChecked);
            }
        }
        
        /// <summary>
        /// Called when [checked].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnChecked(object sender, RoutedEventArgs e)
        {
            if (sender is ToggleButton lb)
            {
                // The command receives the button's new IsChecked value, which is true here.
                // ExpandCommandParameter is not passed. Execute runs only if CanExecute returns
                // true.
                if(ExpandCommand?.CanExecute(lb.IsChecked) == true)
                    ExpandCommand.Execute(lb.IsChecked);
            }
        }

        /// <summary>
        /// Called when [un checked].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnUnChecked(object sender, RoutedEventArgs e)
        {
            if (sender is ToggleButton lb)
            {
                // The same as OnChecked, except that the value passed to the command is false.
                if (ExpandCommand?.CanExecute(lb.IsChecked) == true)
                    ExpandCommand.Execute(lb.IsChecked);
            }
        }

    }
}
