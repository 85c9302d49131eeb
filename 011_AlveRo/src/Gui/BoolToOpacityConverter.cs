/*
 * Maps a bool, or a string that parses as one, to an opacity for WPF bindings: true gives 1.0 and
 * false gives a dimmed value. ConvertBack reports true only for an opacity of exactly 1.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace AlveRo.Gui
{
    /// <summary>
    /// Transladeaza o valoare true false in opacitate ( vizibil - semitransparent )
    /// </summary>
    public class BoolToOpacityConverter : IValueConverter
    {
        const double defaultEnabledOpacity = 1.0;

        public static readonly BoolToOpacityConverter Instance = new BoolToOpacityConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Object finalValue = defaultEnabledOpacity;
            // A double ConverterParameter sets the dimmed opacity. Any other parameter, such as a
            // plain string written in XAML, falls back to 0.50.
            Double disabledOpacity = (parameter is Double) ? (Double)parameter : 0.50;

            switch (value)
            {
                case bool x:
                    finalValue = x ? defaultEnabledOpacity : disabledOpacity;
                    break;
                // Strings that fail to parse, for example "yes", count as false and get the dimmed
                // opacity.
                case string s:
                    if(Boolean.TryParse(s, out Boolean result))
                    {
                        finalValue = result ? defaultEnabledOpacity : disabledOpacity;
                        break;
                    }
                    finalValue = disabledOpacity;
                    break;
                // Any other value, null included, throws.
                default:
                    throw new ArgumentNullException();

            }
            return finalValue;
        }


        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            Object result = true;

            // Non-double inputs leave the result at true, while 0.5 gives false.
            switch (value)
            {
                case Double number:
                    result = number == 1;
                    break;
                default:
                    break;

            }

            return result;
        }
    }
}
