/*
 * Picks a diagonal resize cursor for a grip from its resize direction. Opposite corners on the
 * same diagonal share a cursor.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    using System;
    using System.Globalization;
    using System.Resources;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Input;

    public sealed class GripCursorConverter : IValueConverter
    {
        /// <summary>
        /// The value is unboxed straight to ResizeDirection, so null throws. NorthEast and
        /// SouthWest share the NE–SW cursor, and NorthWest and SouthEast share NW–SE.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch ((ResizeDirection)value)
            {
                case ResizeDirection.NorthEast:
                case ResizeDirection.SouthWest:
                    return Cursors.SizeNESW;

                case ResizeDirection.NorthWest:
                case ResizeDirection.SouthEast:
                    return Cursors.SizeNWSE;

                // Non-corner directions get UnsetValue, so the target keeps its fallback or
                // default cursor.
                default:
                    return DependencyProperty.UnsetValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => DependencyProperty.UnsetValue;
    }
}
