/*
 * Maps a resize direction to a grip's alignment. The Orientation passed as the binding parameter
 * chooses whether a HorizontalAlignment or a VerticalAlignment is returned.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    using System;
    using System.Globalization;
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    public sealed class GripAlignmentConverter : IValueConverter
    {
        /// <summary>
        /// Value and parameter are unboxed directly, so a null or wrongly typed value or parameter
        /// throws rather than returning UnsetValue. Example: NorthEast with Horizontal gives Right,
        /// and with Vertical gives Top.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var parameterOrientation = (Orientation)parameter;
            var valueResizeDirection = (ResizeDirection)value;

            switch (parameterOrientation)
            {
                case Orientation.Horizontal when valueResizeDirection == ResizeDirection.Right || valueResizeDirection == ResizeDirection.NorthEast || valueResizeDirection == ResizeDirection.SouthEast:
                    return HorizontalAlignment.Right;

                case Orientation.Horizontal:
                    return HorizontalAlignment.Left;

                // Only the two north corners align to the top. Every other direction, including
                // SouthEast, falls through to Bottom.
                case Orientation.Vertical when valueResizeDirection == ResizeDirection.NorthEast || valueResizeDirection == ResizeDirection.NorthWest:
                    return VerticalAlignment.Top;

                case Orientation.Vertical:
                    return VerticalAlignment.Bottom;

                // Reached only for an Orientation value other than Horizontal and Vertical.
                default:
                    return DependencyProperty.UnsetValue;
            }
        }

        /// <summary>
        /// One-way only: converting back always yields UnsetValue.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => DependencyProperty.UnsetValue;
    }
}
