using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Welvidex.Opentree.Desktop.Common
{
    //The issues with a scroll bar on itemsControl forced this solution    
    public static class ItemsControlBehaviour
    {
        /// <summary>
        /// Binding this drives scrolling: each new value selects and scrolls to the item.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.RegisterAttached(
                "SelectedItem",
                typeof(object),
                typeof(ItemsControlBehaviour),
                new PropertyMetadata(null, SelectedItemChanged));

        public static object GetSelectedItem(DependencyObject obj) =>
            obj.GetValue(SelectedItemProperty);

        public static void SetSelectedItem(DependencyObject obj, object value) =>
            obj.SetValue(SelectedItemProperty, value);

        /// <summary>
        /// Scroll item control or list box selected item into view
        /// </summary>
        /// <param name="sender">item control or list box</param>
        /// <param name="e">item selection change</param>
        private static void SelectedItemChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            // Scroll item for list boxes
            if (sender is ListBox listBox)
            {
                Update(listBox, e.NewValue);
                return;
            }


            //Scroll item for item controls
            if (sender is ItemsControl itemsControl)
            {
                Update(itemsControl, e.NewValue);
            }
        }

        /// <summary>
        /// Scroll item selected in list box into view
        /// </summary>
        private static void Update(ListBox listBox, object value)
        {
            if (value is null)
            {
                listBox.ScrollIntoView();
            }
            else
            {
                // The item is selected before scrolling so the list box's selection matches the
                // bound value.
                listBox.SelectedItem = value;
                listBox.ScrollIntoView(listBox.SelectedItem);
            }

            // Forces layout immediately so the scroll position is applied now rather than on the
            // next layout pass.
            listBox.UpdateLayout();
        }

        /// <summary>
        /// Scroll item selected in item control into view
        /// </summary>
        private static void Update(ItemsControl itemsControl, object value)
        {
            if (value is null)
            {
                itemsControl.ScrollIntoView();
            }
            else
            {
                itemsControl.ScrollIntoView(value);
            }

            itemsControl.UpdateLayout();
        }
    }
}
