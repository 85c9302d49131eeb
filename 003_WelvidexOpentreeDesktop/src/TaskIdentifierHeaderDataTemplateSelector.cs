/*
 * Picks a header template for a task identity by the runtime type name of its TaskIdentifier,
 * searching resources from the container. A TaskIdentifier of type Foo is looked up as
 * Foo_TaskIdentifierHeaderTemplate, falling back to TaskIdentifierHeaderTemplate, and a null item
 * goes straight to that fallback.
 */
using System.Windows;
using System.Windows.Controls;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    public class TaskIdentifierHeaderDataTemplateSelector: System.Windows.Controls.DataTemplateSelector
    {
        private const string _defaultTemplateName = "TaskIdentifierHeaderTemplate";

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return (DataTemplate)((FrameworkElement)container).TryFindResource(_defaultTemplateName);
            }

            // Any item that is not a TaskIdentityDto makes this cast throw.
            var taskItem = (TaskIdentityDto)item;

            var templateName = $"{taskItem.TaskIdentifier.GetType().Name}_TaskIdentifierHeaderTemplate";
            // If the type-specific resource exists but is not a DataTemplate, the result is null
            // and the fallback is not tried.
            var resource = ((FrameworkElement)container).TryFindResource(templateName) ?? ((FrameworkElement)container).TryFindResource(_defaultTemplateName);

            if (resource != null)
            {
                var template = resource as DataTemplate;
                if (template != null) return template;
            }

            return null;
        }
    }
}
