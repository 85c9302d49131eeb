using System.Windows;
using System.Windows.Media;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Useful <see cref="DependencyObject"/> extensions.
    /// </summary>
    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// Gets the parent object of a supplied child object, which will either be DependencyObject or ContentElement.
        /// </summary>
        /// <param name="child">The child to investigate.</param>
        /// <returns>DependencyObject.</returns>
        public static DependencyObject GetParentObject(this DependencyObject child)
        {
            if ((child) == (null))
            {
                return null;
            }

            // ContentElements are not Visuals, so VisualTreeHelper cannot be used on them and the
            // content parent is checked first.
            if (child is ContentElement contentElement )
            {
                DependencyObject testParent = ContentOperations.GetParent(contentElement);
                if ((testParent) != (null))
                {
                    return testParent;
                }

                return contentElement is FrameworkContentElement contentElementAsFrameworkContentElement
                    ? contentElementAsFrameworkContentElement.Parent
                    : null;
            }

            // The visual parent comes first; the logical parent is used only for elements that are
            // not attached to a visual tree.
            DependencyObject parent = VisualTreeHelper.GetParent(child);
            if ((parent) != (null))
            {
                return parent;
            }

            return child is FrameworkElement childAsFrameworkElement
                       ? childAsFrameworkElement.Parent
                       : null;
        }
    }
}
