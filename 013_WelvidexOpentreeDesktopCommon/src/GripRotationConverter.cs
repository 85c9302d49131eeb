/*
 * Turns a resize direction into a rotation angle in degrees for a grip.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    using System;
    using System.Globalization;
    using System.Resources;
    using System.Windows;
    using System.Windows.Data;

    public sealed class GripRotationConverter : IValueConverter
    {
        /// <summary>
        /// Angles step by 90 from SouthEast in clockwise order: SouthWest gives 90, NorthWest 180
        /// and NorthEast 270.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch ((ResizeDirection)value)
            {
                case ResizeDirection.SouthWest: return 90;
                case ResizeDirection.NorthWest: return 180;
                case ResizeDirection.NorthEast: return 270;
                // SouthEast and every non-corner direction return 0, so this converter never
                // yields UnsetValue.
                default: return 0;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => DependencyProperty.UnsetValue;
    }
}
