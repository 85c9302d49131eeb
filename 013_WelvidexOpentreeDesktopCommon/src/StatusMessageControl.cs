using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Templated control. Its look comes from the default style keyed by this type. Defaults are
    /// IndicatorFirst, an empty message, main-message display and the default indicator size.
    /// </summary>
    public class StatusMessageControl : UserControl
    {
        /// <summary>
        ///  Identifies the Status dependency property.
        /// </summary>
        public static readonly DependencyProperty MessageStatusProperty = DependencyProperty.Register("Status", typeof(IMessageStatus), typeof(StatusMessageControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Identifies the Arrangement dependency property.
        /// </summary>
        public static readonly DependencyProperty ArrangementProperty = DependencyProperty.Register("Arrangement", typeof(Arrangement), typeof(StatusMessageControl), new UIPropertyMetadata(Arrangement.IndicatorFirst));

        /// <summary>
        /// Identifies the Message dependency property.
        /// </summary>
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(StatusMessageControl), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the IsMainMessage dependency property.
        /// </summary>
        public static readonly DependencyProperty IsMainMessageProperty = DependencyProperty.Register("IsMainMessage", typeof(bool), typeof(StatusMessageControl), new UIPropertyMetadata(true));

        /// <summary>
        /// Identifies the IndicatorSize dependency property.
        /// </summary>
        public static readonly DependencyProperty IndicatorSizeProperty = DependencyProperty.Register("IndicatorSize", typeof(IndicatorSize), typeof(StatusMessageControl), new UIPropertyMetadata(IndicatorSize.Default));

        /// <summary>
        /// Current status of the message.
        /// </summary>
        public IMessageStatus Status
        {
            // The property is registered under the name "Status", so XAML and bindings use that
            // name rather than the field name MessageStatusProperty.
            get => (IMessageStatus)GetValue(MessageStatusProperty);
            set => SetValue(MessageStatusProperty, value);
        }

        /// <summary>
        /// Arrangement of the status message control.
        /// </summary>
        public Arrangement Arrangement
        {
            get => (Arrangement)GetValue(ArrangementProperty);
            set => SetValue(ArrangementProperty, value);
        }

        /// <summary>
        /// Message that is shown.
        /// </summary>
        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        /// <summary>
        /// Display as main message.
        /// </summary>
        public bool IsMainMessage
        {
            get => (bool)GetValue(IsMainMessageProperty);
            set => SetValue(IsMainMessageProperty, value);
        }

        /// <summary>
        /// Size of the status indicator.
        /// </summary>
        public IndicatorSize IndicatorSize
        {
            get => (IndicatorSize)GetValue(IndicatorSizeProperty);
            set => SetValue(IndicatorSizeProperty, value);
        }

        static StatusMessageControl()
        {
            // Makes every instance look up the theme style keyed by this type. The constructor
            // assigns the same key on the instance.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(StatusMessageControl), new FrameworkPropertyMetadata(typeof(StatusMessageControl)));
        }

        public StatusMessageControl()
        {
            DefaultStyleKey = typeof(StatusMessageControl);
        }
    }
}
