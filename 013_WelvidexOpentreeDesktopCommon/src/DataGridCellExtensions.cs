/*
 * Defines an attached DataContext property that defaults to null, with static accessors, so any
 * dependency object can carry an extra data object kept apart from its own DataContext.
 */
using System.Windows;

namespace Welvidex.Opentree.Desktop.Common
{
    internal static class DataGridCellExtensions
    {
        public static readonly DependencyProperty DataContextProperty =
          DependencyProperty.RegisterAttached(
            "DataContext",
            typeof(object),
            typeof(DataGridCellExtensions),
            new UIPropertyMetadata(null)
          );

        public static object GetDataContext(DependencyObject obj)
        {
            return obj.GetValue(DataContextProperty);
        }

        public static void SetDataContext(DependencyObject obj, object value)
        {
            obj.SetValue(DataContextProperty, value);
        }
    }
}
