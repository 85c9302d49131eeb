using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A page header that shows a main title, a subtitle and an IMessageStatus, laid out by its
    /// default style.
    /// </summary>
    public class PageTitleControl : UserControl
    {
        public static readonly DependencyProperty StatusProperty;
        public static readonly DependencyProperty MainTitleProperty;
        public static readonly DependencyProperty SubTitleProperty;

        /// <summary>
        /// The message status displayed in the control
        /// </summary>
        /// <value>The status.</value>
        public IMessageStatus Status
        {
            get { return (IMessageStatus)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        /// <summary>
        /// The main title of the page label
        /// </summary>
        /// <value>The title of the main.</value>
        public string MainTitle
        {
            get { return (string)GetValue(MainTitleProperty); }
            set { SetValue(MainTitleProperty, value); }
        }
        /// <summary>
        /// The sub title used to further more contextualise the current page
        /// </summary>
        /// <value>The title of the sub.</value>
        public string SubTitle
        {
            get { return (string)GetValue(SubTitleProperty); }
            set { SetValue(SubTitleProperty, value); }
        }

        static PageTitleControl()
        {
            StatusProperty     = DependencyProperty.Register("Status", typeof(IMessageStatus), typeof(PageTitleControl), new UIPropertyMetadata(null));
            // The titles default to an empty string rather than null, so bindings and templates
            // never receive a null title unless one is set explicitly.
            MainTitleProperty  = DependencyProperty.Register("MainTitle", typeof(string), typeof(PageTitleControl), new UIPropertyMetadata(string.Empty));
            SubTitleProperty   = DependencyProperty.Register("SubTitle", typeof(string), typeof(PageTitleControl), new UIPropertyMetadata(string.Empty));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(PageTitleControl), new FrameworkPropertyMetadata(typeof(PageTitleControl)));
        }

        /// <inheritdoc />
        public PageTitleControl()
        {
            DefaultStyleKey = typeof(PageTitleControl);
        }
    }
}
