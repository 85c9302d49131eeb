/*
 * Defines a control that holds a message status and a size in dependency properties and is styled
 * by the default style keyed to its own type.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;

    public class StatusIndicatorControl : UserControl
    {
        /// <summary>
        /// Null by default, and the metadata registers no change callback.
        /// </summary>
        public static readonly DependencyProperty StatusProperty =
            DependencyProperty.Register(
                nameof(Status), typeof(IMessageStatus), typeof(StatusIndicatorControl), new UIPropertyMetadata(null));
        
        /// <summary>
        /// Defaults to IndicatorSize.Small.
        /// </summary>
        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register(
                nameof(Size), typeof(IndicatorSize), typeof(StatusIndicatorControl), new UIPropertyMetadata(IndicatorSize.Small));

        /// <summary>
        /// Makes the style keyed to this type the default style in place of UserControl's.
        /// </summary>
        static StatusIndicatorControl() => DefaultStyleKeyProperty.OverrideMetadata(typeof(StatusIndicatorControl), new FrameworkPropertyMetadata(typeof(StatusIndicatorControl)));

        /// <summary>
        /// Also sets DefaultStyleKey on each instance, which repeats the value the static metadata
        /// override already supplies.
        /// </summary>
        public StatusIndicatorControl() => DefaultStyleKey = typeof(StatusIndicatorControl);

        public IMessageStatus Status
        {
            get => (IMessageStatus)GetValue(StatusProperty);

            set => SetValue(StatusProperty, value);
        }

        public IndicatorSize Size
        {
            get => (IndicatorSize)GetValue(SizeProperty);

            set => SetValue(SizeProperty, value);
        }
    }
}
