/*
 * Picks the WPF data template for fullscreen content. It looks up a resource keyed on the item's
 * runtime type name and falls back to a shared default template.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl
{
    using System.Windows;
    using System.Windows.Controls;

    public class FullscreenDataTemplateSelector : DataTemplateSelector
    {
        private const string _defaultTemplateName = "FullscreenTemplate";

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return (DataTemplate)((FrameworkElement)container).TryFindResource(_defaultTemplateName);
            }

            // For an item of type Foo, the lookup key is "Foo_FullscreenTemplate"; a null item
            // skips straight to the default.
            string templateKey = item.GetType().Name + "_FullscreenTemplate";
            object template = ((FrameworkElement)container).TryFindResource(templateKey)
                ?? ((FrameworkElement)container).TryFindResource(_defaultTemplateName);

            // If the type-specific key finds a resource that is not a DataTemplate, the result is
            // null and the default is not tried.
            if (template != null && template is DataTemplate dataTemplate)
            {
                return dataTemplate;
            }

            return null;
        }
    }
}
