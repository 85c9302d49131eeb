using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.Common
{

    /// <summary>
    /// Custom control used to display an overlay content on top of the main content.
    /// </summary>
    /// <seealso cref="System.Windows.Controls.Control" />
    public class OverlayControl : Control
    {
        public static readonly DependencyProperty OverlayContentProperty;
        public static readonly DependencyProperty MainContentProperty;
        public static readonly DependencyProperty ShowOverlayProperty;

        /// <summary>
        /// Gets or sets the content of the overlay.
        /// </summary>
        /// <value>The content of the overlay.</value>
        public object OverlayContent
        {
            get { return GetValue(OverlayContentProperty); }
            set { SetValue(OverlayContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the content of the main.
        /// </summary>
        /// <value>The content of the main.</value>
        public object MainContent
        {
            get { return GetValue(MainContentProperty); }
            set { SetValue(MainContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show overlay].
        /// </summary>
        /// <value><c>true</c> if [show overlay]; otherwise, <c>false</c>.</value>
        public bool ShowOverlay
        {
            get { return (bool)GetValue(ShowOverlayProperty); }
            set { SetValue(ShowOverlayProperty, value); }
        }

        static OverlayControl()
        {
            // The content properties use the Journal flag, so their values can be kept in
            // navigation journal entries.
            OverlayContentProperty  = DependencyProperty.RegisterAttached("OverlayContent", typeof(object), typeof(OverlayControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal));
            MainContentProperty     = DependencyProperty.RegisterAttached("MainContent", typeof(object), typeof(OverlayControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal));
            ShowOverlayProperty     = DependencyProperty.RegisterAttached("ShowOverlay", typeof(bool), typeof(OverlayControl), new PropertyMetadata(false));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(OverlayControl), new FrameworkPropertyMetadata(typeof(OverlayControl), FrameworkPropertyMetadataOptions.Journal));
        }

        /// <inheritdoc />
        public OverlayControl()
        {
            DefaultStyleKey = typeof(OverlayControl);
        }
    }
}
