using System.Windows;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// <see cref="ItemsControl"/> extensions.
    /// </summary>
    internal static class ItemsControlExtensions
    {
        /// <summary>
        /// Scrolls into view.
        /// </summary>
        /// <param name="control">The item control to scroll in.</param>
        /// <param name="item">The item to scroll to in the control.</param>
        public static void ScrollIntoView(this ItemsControl control, object item)
        {
            // Getting the ListBoxItem that holds item
            if (control.ItemContainerGenerator.ContainerFromItem(item) is FrameworkElement container)
            {
                // Bring the item into view
                container.BringIntoView();
            }
        }

        /// <summary>
        /// Scrolls into view.
        /// </summary>
        /// <param name="control">The control to scroll into view from.</param>
        public static void ScrollIntoView(this ItemsControl control)
        {
            // With no items there is nothing to scroll to; otherwise the last item is brought into
            // view.
            int count = control.Items.Count;
            if (count == 0)
            {
                return;
            }
            object item = control.Items[count - 1];
            // Getting the ListBoxItem that holds item
            control.ScrollIntoView(item);
        }
    }
}
