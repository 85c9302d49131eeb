using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Expander control that toggles itself to display a header and its collapsible content
    /// </summary>
    /// <seealso cref="System.Windows.Controls.ContentControl" />
    public class ExpanderListControl : ContentControl
    {
        public static readonly DependencyProperty HeaderProperty;
        public static readonly DependencyProperty IsExpandedProperty;
        public static readonly DependencyProperty ExpandCommandProperty;
        public static readonly DependencyProperty ExpandCommandParameterProperty;
        public static readonly DependencyProperty ItemsProperty;
        public static readonly DependencyProperty SelectedItemProperty;
        public static readonly DependencyProperty SelectedIndexProperty;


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


        public IEnumerable Items
        {
            get { return (IEnumerable)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }
        /// <summary>
        /// Gets or sets the selected item in the ListBox
        /// </summary>
        /// <value>The selected item.</value>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected index in the ListBox
        /// </summary>
        /// <value>The selected index.</value>
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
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

        static ExpanderListControl()
        {
            HeaderProperty                  = DependencyProperty.RegisterAttached("Header", typeof(FrameworkElement), typeof(ExpanderListControl), new FrameworkPropertyMetadata(null));
            // IsExpanded is typed bool here and its default value is false, which matches
            // that type.
            IsExpandedProperty              = DependencyProperty.RegisterAttached("IsExpanded", typeof(bool), typeof(ExpanderListControl), new FrameworkPropertyMetadata(false));
            ExpandCommandProperty           = DependencyProperty.RegisterAttached("ExpandCommand", typeof(ICommand), typeof(ExpanderListControl), new FrameworkPropertyMetadata(null));
            ExpandCommandParameterProperty  = DependencyProperty.RegisterAttached("ExpandCommandParameter", typeof(object), typeof(ExpanderListControl), new FrameworkPropertyMetadata(null));
            ItemsProperty                   = DependencyProperty.RegisterAttached("Items", typeof(IEnumerable), typeof(ExpanderListControl), new FrameworkPropertyMetadata(null));

            // SelectedItem and SelectedIndex bind two-way by default so the selection flows back
            // to the view model.
            SelectedItemProperty            = DependencyProperty.RegisterAttached("SelectedItem", typeof(object), typeof(ExpanderListControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            SelectedIndexProperty           = DependencyProperty.RegisterAttached("SelectedIndex", typeof(object), typeof(ExpanderListControl), new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(ExpanderListControl), new FrameworkPropertyMetadata(typeof(ExpanderListControl), FrameworkPropertyMetadataOptions.Journal));
        }

        /// <inheritdoc />
        public ExpanderListControl()
        {
            // The default style key is set in the instance constructor as well as in the static
            // constructor's metadata override.
            DefaultStyleKey = typeof(ExpanderListControl);
        }

        /// <inheritdoc />
        public override void OnApplyTemplate()
        {

        }
    }
}
