/*
 * Extension helpers: finds the nearest ancestor of a given type in the element tree, and compares
 * doubles within a tolerance.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace AlveRo.Gui
{
    public static class ExtensionMethods 
    {
        public static T GetParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            Type type = typeof(T);

            if (element == null) return null;

            DependencyObject parent = VisualTreeHelper.GetParent(element);

            // With no visual parent, the search falls back to the logical parent; this cast needs
            // element to be a FrameworkElement here.
            if (parent == null && ((FrameworkElement)element).Parent != null)
                parent = ((FrameworkElement)element).Parent;
            if (parent == null) return null;

            // The exact type or any subclass matches, so the nearest such ancestor is returned.
            if (parent.GetType() == type || parent.GetType().IsSubclassOf(type))
                return parent as T;

            return GetParentOfType<T>(parent);
        } 

        /// <summary>
        /// True when the two values differ by no more than the tolerance.
        /// </summary>
        public static bool AlmostEquals(this double value, double other, double tolerance)
        {
            return Math.Abs(value - other) <= tolerance;
        }
    } 
} 
