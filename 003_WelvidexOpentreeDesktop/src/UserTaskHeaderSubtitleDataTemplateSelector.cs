/*
 * Same lookup as UserTaskDataTemplateSelector but for header subtitles, keyed by the item's type
 * name plus _UserTaskHeaderSubtitleTemplate, with UserTaskHeaderSubtitleTemplate as the fallback.
 */
namespace Welvidex.Opentree.Desktop
{
	using System.Windows;
	using System.Windows.Controls;

	public class UserTaskHeaderSubtitleDataTemplateSelector : DataTemplateSelector
	{
		private const string _defaultTemplateName = "UserTaskHeaderSubtitleTemplate";
		
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// A null item goes straight to the fallback key, which TryFindResource searches from
			// the container outward through enclosing and application resources.
			if (item == null)
			{
				return (DataTemplate)((FrameworkElement)container).TryFindResource(_defaultTemplateName);
			}

			var resourceName = item.GetType().Name + "_UserTaskHeaderSubtitleTemplate";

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
