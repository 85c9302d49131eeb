using System;
using System.Collections;
using System.Windows;
using System.Windows.Data;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Value converter that converts from an value into visibility.
    /// </summary>
    public class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Convert the value.
        /// </summary>
        /// <param name="value"> The value.</param>
        /// <param name="targetType">Target value type.</param>
        /// <param name="parameter">Binding parameter.</param>
        /// <param name="culture">Current culture.</param>
        /// <returns>Converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Visible is the result for any value no branch handles. A null value is treated like
            // blank text.
            Visibility converted = Visibility.Visible;

            // Enums
            if (value != null && value.GetType().IsEnum)
            {
                // The parameter must be the same enum value. A string parameter never equals an
                // enum, so it gives Collapsed.
                converted = value.Equals(parameter) ? Visibility.Visible : Visibility.Collapsed;
            }

            // Collection count
            else if (value is IList && int.TryParse(parameter?.ToString(), out int valueToCheck))
            {
                // Example: parameter "0" shows the element only when the list is empty.
                converted = ((IList)value).Count == valueToCheck ? Visibility.Visible : Visibility.Collapsed;
            }

            // Bool
            else if (parameter != null && bool.TryParse(parameter.ToString(), out bool check))
            {
                // Any parameter that parses as a bool is checked before the value's own type. A
                // non-bool value therefore gives Collapsed, and parameter "False" shows the
                // element for a false value.
                converted = Equals(value, check) ? Visibility.Visible : Visibility.Collapsed;
            }
            else if (value is bool)
            {
                var visible = (bool)value;
                converted = visible ? Visibility.Visible : Visibility.Collapsed;
            }

            // Strings
            else if (value is string str)
            {
                // Strings are the reverse of bools: the element is visible only when the text is
                // blank.
                converted = string.IsNullOrWhiteSpace(str) ? Visibility.Visible : Visibility.Collapsed;
            }

            return converted;
        }

        /// <summary>
        /// Convert back.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Binding parameter.</param>
        /// <param name="culture">Current culture.</param>
        /// <returns>Converted value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var visibility = (Visibility)value;
            // Only a bool target gets a result. Hidden and Collapsed both become false.
            return (targetType.IsAssignableFrom(typeof(bool))) ? (object)(visibility == Visibility.Visible) : null;
        }
    }
}
