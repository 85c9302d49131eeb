/*
 * Decides whether a click's source object is a given element or lies beneath it, by walking up
 * from the source one parent at a time.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    using System;
    using System.Windows;

    internal static class ClickHelper
    {
        /// <summary>
        /// Both arguments must be non-null, or ArgumentNullException is thrown. A source that is
        /// not the element and is not a DependencyObject yields false.
        /// </summary>
        public static bool WasElementClicked(object clickSource, UIElement frameworkElement)
        {
            if (clickSource is null)
            {
                throw new ArgumentNullException(nameof(clickSource));
            }

            if (frameworkElement is null)
            {
                throw new ArgumentNullException(nameof(frameworkElement));
            }

            if (clickSource == frameworkElement)
            {
                return true;
            }

            if (clickSource is DependencyObject clickSourceDependencyObject)
            {
                // Starts at the source's parent and climbs until GetParentObject returns null. The
                // first parent that equals the element returns true.
                for (var parent = clickSourceDependencyObject.GetParentObject(); parent != null; parent = parent.GetParentObject())
                {
                    if (parent == frameworkElement)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
