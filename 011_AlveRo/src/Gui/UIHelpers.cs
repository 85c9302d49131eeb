/*
 * Holds three IValueConverter classes for WPF bindings: one compares a value with the converter
 * parameter, and two map bool or bool-like strings to Visibility, one of them inverted. In both
 * visibility converters a Visibility parameter picks the value used for false, and Collapsed is
 * used otherwise.
 */
using System;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows;

namespace AlveRo.Gui
{
    public class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns true only when the boxed value equals the parameter. An enum value never
            // equals a string parameter, so the parameter must be of the same enum type. A null
            // value throws.
            return value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returning Binding.DoNothing for false means a control switching off does not
            // overwrite the source; only the one switching on writes its parameter back.
            return value.Equals(true) ? parameter : Binding.DoNothing;
        }
    }

    public class BoolToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Shared instance for use without declaring a resource.
        /// </summary>
        public static readonly BoolToVisibilityConverter Instance = new BoolToVisibilityConverter();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object retval = Visibility.Visible;
            Visibility falseResult = parameter is Visibility ? (Visibility)parameter : Visibility.Collapsed;
            switch (value)
            {
                case bool b:
                    retval = b ? Visibility.Visible : falseResult;
                    break;
                case string str:
                    // Strings go through bool.TryParse, so "True" shows and any unparsable text
                    // counts as false.
                    retval = bool.TryParse(str, out bool b2) ? b2 ? Visibility.Visible : falseResult : falseResult;
                    break;
                default:
                    // Any other type, including null, throws.
                    throw new ArgumentNullException();
            }
            return retval;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object retVal = true;
            // Visible maps back to true, Hidden and Collapsed to false, and a non-Visibility value
            // to true.
            if (value is Visibility)
                retVal = (Visibility)value == Visibility.Visible;

            return retVal;
        }
    }

    public class ReversedBoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object retval = Visibility.Visible;
            var falseResult = parameter is Visibility ? (Visibility)parameter : Visibility.Collapsed;
            switch (value)
            {
                case bool result:
                    retval = result ? Visibility.Visible : falseResult;
                    break;
                case string _:
                    retval = bool.TryParse(value as string, out bool b) ? b ? Visibility.Visible : falseResult : falseResult;
                    break;
                default:
                    throw new ArgumentNullException();
            }
            // Only Visible becomes Collapsed; every other intermediate value becomes Visible. A
            // Hidden parameter therefore never reaches the output, which is always Collapsed or
            // Visible.
            return (Visibility)retval == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // If the value isn't Visible, it has to be Invisible
            return !(value is Visibility) || (Visibility)value == Visibility.Collapsed;
        }
    }
}
