using System.Windows;
using System.Windows.Media;

namespace AlveRo.Gui
{
	/// <summary>
	/// A static class with a helper method for finding any parent from the logical or visual tree
	/// </summary>
	public static class FindParentUtility
	{
		/// <summary>
		/// Returns the logical parent when one exists, otherwise the visual parent. Returns null
		/// for a null child or the root.
		/// </summary>
		public static DependencyObject GetParentObject(this DependencyObject child)
		{
			if (child == null) return null;

			//handle content elements separately
			var contentElement = child as ContentElement;
			if (contentElement != null)
			{
				// Content elements such as Run have no visual parent, so their content host or
				// logical parent is used instead.
				var obj = ContentOperations.GetParent(contentElement);
				if (obj != null) return obj;

				var fce = contentElement as FrameworkContentElement;
				return fce != null ? fce.Parent : null;
			}

			//also try searching for parent in framework elements (such as DockPanel, etc)
			var frameworkElement = child as FrameworkElement;
			if (frameworkElement != null)
			{
				// Logical parent first; elements inside templates have none and fall through to
				// the visual tree.
				var parent = frameworkElement.Parent;
				if (parent != null) return parent;
			}

			//if it's not a ContentElement/FrameworkElement, rely on VisualTreeHelper
			return VisualTreeHelper.GetParent(child);
		}

		/// <summary>
		/// Walks up from the parent, never the child itself, and returns the nearest ancestor of
		/// type T. Returns null if none is found before the root.
		/// </summary>
		public static T TryFindParent<T>(this DependencyObject child)
			where T : DependencyObject
		{
            var parentObject = GetParentObject(child);

            if (parentObject == null) return null;

            // first, if the parent is of the given type then we win
            var parent = parentObject as T;
            if (parent != null)
            {
                return parent;
            }
            else
            {
                //recurse
                return TryFindParent<T>(parentObject);
            }
		}
	}
}
