using System;
using System.Windows.Data;
using Welvidex.Opentree.Core;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Value converter that compares two objects.
    /// </summary>
    public class ObjectEqualityConverter : IMultiValueConverter
    {
        /// <summary>
        /// Convert the values.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="targetType">Target value type.</param>
        /// <param name="parameter">Binding parameter.</param>
        /// <param name="culture">Current culture.</param>
        /// <returns>Converted value.</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // When supplied, parameter must be a boxed ObjectEqualityCompareType, or the unboxing
            // cast throws. Null means EqualTo.
            var compareType = (ObjectEqualityCompareType)(parameter ?? ObjectEqualityCompareType.EqualTo);

            // values must hold at least two entries. Numbers are compared as doubles, so an int 5
            // and a double 5.0 are equal.
            if (TypeHelper.IsNumeric(values[0]) && TypeHelper.IsNumeric(values[1]))
            {
                var item1 = System.Convert.ToDouble(values[0], culture);
                var item2 = System.Convert.ToDouble(values[1], culture);

                switch (compareType)
                {
                    case ObjectEqualityCompareType.EqualTo:
                        return item1 == item2;
                    case ObjectEqualityCompareType.NotEqualTo:
                        return item1 != item2;
                    case ObjectEqualityCompareType.LessThan:
                        return item1 < item2;
                    case ObjectEqualityCompareType.GreaterThan:
                        return item1 > item2;
                    case ObjectEqualityCompareType.LessThanOrEqualTo:
                        return item1 <= item2;
                    case ObjectEqualityCompareType.GreaterThanOrEqualTo:
                        return item1 >= item2;
                }
            }
            else
            {
                // This branch only separates EqualTo from the rest: NotEqualTo inverts Equals and
                // every other type uses plain Equals. Two nulls are treated as equal.
                if (values[0] == null && values[1] == null)
                {
                    return compareType != ObjectEqualityCompareType.NotEqualTo;
                }

                // A null first value with a non-null second is treated as not equal.
                if (values[0] == null)
                {
                    return compareType == ObjectEqualityCompareType.NotEqualTo;
                }

                return compareType == ObjectEqualityCompareType.NotEqualTo
                    ? !values[0].Equals(values[1])
                    : values[0].Equals(values[1]);
            }

            // Reached only for two numeric values with a compare type outside the listed cases.
            return false;
        }

        /// <summary>The convert back.</summary>
        /// <param name="value">The value.</param>
        /// <param name="targetTypes">The target types.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <exception cref="System.NotSupportedException">Converting back is not supported.</exception>
        /// <returns>The object[].</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
