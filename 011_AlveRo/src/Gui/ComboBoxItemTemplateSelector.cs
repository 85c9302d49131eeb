/*
 * Picks the item template for a ComboBox: items inside the drop-down list get DropDownTemplate,
 * and the selection box gets SelectedTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AlveRo.Gui
{
    public class ComboBoxItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SelectedTemplate { get; set; }
        public DataTemplate DropDownTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DependencyObject parent = container;
            // A ComboBoxItem ancestor means the item is drawn in the list. Reaching the tree root
            // without one means the closed selection area.
            do
            {
                parent = VisualTreeHelper.GetParent(parent);
                if (parent is ComboBoxItem)
                    return DropDownTemplate;
            } while (parent != null);
            return SelectedTemplate;
        }
    }
}
