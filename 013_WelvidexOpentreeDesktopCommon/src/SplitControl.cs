/*
 * Defines a control with main and side content slots, a border toggle and a hover border brush,
 * all held in dependency properties. Its default style is looked up by its own type. The
 * constructor sets a one-pixel border, a transparent background and a brush taken from application
 * resources.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public class SplitControl : UserControl
    {
        /// <summary>
        /// The metadata default is Black, but the constructor overwrites it on every instance with
        /// a local value from application resources.
        /// </summary>
        public static readonly DependencyProperty MouseOverBorderBrushProperty = DependencyProperty.Register(
            nameof(MouseOverBorderBrush),
            typeof(Brush),
            typeof(SplitControl),
            new PropertyMetadata(Brushes.Black));

        public static readonly DependencyProperty MainContentProperty =
            DependencyProperty.Register(nameof(MainContent), typeof(object), typeof(SplitControl), new PropertyMetadata(null));

        public static readonly DependencyProperty SideContentProperty =
            DependencyProperty.Register(nameof(SideContent), typeof(object), typeof(SplitControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ShowBorderProperty =
            DependencyProperty.Register(nameof(ShowBorder), typeof(bool), typeof(SplitControl), new PropertyMetadata(true));

        /// <summary>
        /// Overrides the default style key, so the style keyed to SplitControl's type is applied
        /// instead of UserControl's.
        /// </summary>
        static SplitControl() => DefaultStyleKeyProperty.OverrideMetadata(typeof(SplitControl), new FrameworkPropertyMetadata(typeof(SplitControl)));

        public SplitControl()
        {
            // A transparent background, unlike a null one, lets the whole area take mouse input
            // and not only its content. These constructor assignments are local values, so they
            // take precedence over any setters a style provides for the same properties.
            BorderThickness = new Thickness(1);
            Background = Brushes.Transparent;
            // Needs Application.Current to be non-null. A missing key makes the indexer return
            // null, so the property is then set to null.
            MouseOverBorderBrush = (Brush)Application.Current.Resources["Welvidex.Opentree.Brush.Border"];
        }

        public Brush MouseOverBorderBrush
        {
            get => (Brush)GetValue(MouseOverBorderBrushProperty);

            set => SetValue(MouseOverBorderBrushProperty, value);
        }

        public object MainContent
        {
            get => GetValue(MainContentProperty);

            set => SetValue(MainContentProperty, value);
        }

        public object SideContent
        {
            get => GetValue(SideContentProperty);

            set => SetValue(SideContentProperty, value);
        }

        public bool ShowBorder
        {
            get => (bool)GetValue(ShowBorderProperty);

            set => SetValue(ShowBorderProperty, value);
        }
    }
}
