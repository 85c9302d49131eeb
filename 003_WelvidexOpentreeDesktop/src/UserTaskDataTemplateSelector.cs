/*
 * WPF template selector that picks a user task template by the runtime type name of the bound
 * item, falling back to the resource keyed UserTaskTemplate.
 */
namespace Welvidex.Opentree.Desktop
{
	using System.Windows;
	using System.Windows.Controls;

	public class UserTaskDataTemplateSelector : DataTemplateSelector
	{
		private const string _defaultTemplateName = "UserTaskTemplate";

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			if (item == null)
			{
				return (DataTemplate)((FrameworkElement)container).TryFindResource(_defaultTemplateName);
			}

			// Example: an item of type ChildTaskViewModel looks up
			// ChildTaskViewModel_UserTaskTemplate first, then the default key; a found resource
			// that is not a DataTemplate yields null.
			var resourceName = item.GetType().Name + "_UserTaskTemplate";

			var resource = ((FrameworkElement)container).TryFindResource(resourceName) ?? ((FrameworkElement)container).TryFindResource(_defaultTemplateName);

			if (resource != null)
			{
				if (resource is DataTemplate template)
				{
					return template;
				}
			}
			return null;
		}
	}
}
