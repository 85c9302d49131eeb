using System;
using System.Windows;
using System.Windows.Data;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Value converter that converts from nullable DateTime to string.
    /// </summary>
    [ValueConversion(typeof(DateTime?), typeof(string))]
    public class DateTimeToShortStringConverter : IValueConverter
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
            // Null becomes "no value" and gives an empty string. Any non-DateTime value makes the
            // cast throw InvalidCastException.
            DateTime? date = (DateTime?)value;

            if (!date.HasValue)
            {
                return string.Empty;
            }

            // The date and time are joined by one space. Both parts use the current thread
            // culture, not the culture argument.
            return $"{date.Value.ToShortDateString()} {date.Value.ToShortTimeString()}";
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
            var dateString = value as string;

            if (string.IsNullOrWhiteSpace(dateString))
            {
                return null;
            }

            // Parsing uses the current culture and throws FormatException on text it cannot read.
            // Blank text gives null instead.
            return DateTime.Parse(dateString);
        }
    }
}
