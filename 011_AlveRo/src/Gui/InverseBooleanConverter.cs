/*
 * Negates a bool in both binding directions, and the two methods behave the same way.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlveRo.Gui
{
    /// <summary>
    /// Inversează o valoare bool ( True/False -> False/True )
    /// </summary>
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool hasValue)
                return !hasValue;
            // Non-bool values, null included, become false in both directions rather than being
            // inverted.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool hasValue)
                return !hasValue;
            return false;
        }
    }
}
