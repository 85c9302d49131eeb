using System;
using System.Windows.Data;
using Welvidex.Opentree.Core;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Value converter that converts to local DateTime.
    /// </summary>
    [ValueConversion(typeof(DateTime?), typeof(string))]
    public class ToLocalDateTimeConverter : IValueConverter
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
            // Null gives null. Any non-DateTime value makes the cast throw InvalidCastException.
            DateTime? date = (DateTime?)value;

            if (!date.HasValue)
            {
                return null;
            }

            // ToLocalTime treats a value of Unspecified kind as UTC and leaves one of Local kind
            // unchanged.
            return date.Value.ToLocalTime();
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
            DateTime? date = (DateTime?)value;
            if (date.HasValue)
            {
                // ToUniversalTime treats Unspecified as local time, so a value produced by Convert
                // goes back to the same UTC instant.
                return date.Value.ToUniversalTime();
            }

            return null;
        }
    }
}
