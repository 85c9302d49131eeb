/*
 * Converts loosely typed values: IsNumeric tests an object's invariant string form as a double,
 * and EnsureIsNumeric and GetBoolean build on that test to coerce input to a number type or a
 * bool, falling back to a default.
 */
namespace Welvidex.Opentree.Core
{
    using System;
    using System.Globalization;

    public static class TypeHelper
    {
        /// <summary>
        /// Determines whether the specified expression is numeric.
        /// </summary>
        public static bool IsNumeric(object expression)
        {
            // Null becomes an empty string and so is not numeric; NumberStyles.Any accepts forms
            // such as "1,000", " -2.5 " and "1e3".
            string value = Convert.ToString(expression, CultureInfo.InvariantCulture);
            Double retNum;

            return Double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
        }

        public static Guid EnsureIsGuid(string expression)
        {
            return EnsureIsGuid(expression, Guid.Empty);
        }

        public static Guid EnsureIsGuid(string expression, Guid defaultValue)
        {
            // Only blank input takes the default; any other text must be a valid GUID or the Guid
            // constructor throws FormatException.
            return string.IsNullOrWhiteSpace(expression) ? defaultValue : new Guid(expression);
        }

        public static TReturnType EnsureIsNumeric<TReturnType>(object expression, TReturnType defaultValue)
        {
            object result = null;
            var number = IsNumeric(expression) ? expression : defaultValue;
            decimal parsed;

            // Integer and decimal targets read string input as a decimal first, because
            // Convert.ToInt32 on "1,000" throws while the decimal 1000 converts; double and float
            // already parse such strings.
            if (number is string && typeof(TReturnType) != typeof(double) && typeof(TReturnType) != typeof(float)
                && decimal.TryParse((string)number, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out parsed))
            {
                number = parsed;
            }

            // Out-of-range values are not replaced by the default: Convert throws
            // OverflowException, as for 40000 into short.
            if (typeof(TReturnType) == typeof(double))
            {
                result = Convert.ToDouble(number, CultureInfo.InvariantCulture);
            }
            else if (typeof(TReturnType) == typeof(decimal))
            {
                result = Convert.ToDecimal(number, CultureInfo.InvariantCulture);
            }
            else if (typeof(TReturnType) == typeof(short))
            {
                result = Convert.ToInt16(number, CultureInfo.InvariantCulture);
            }
            else if (typeof(TReturnType) == typeof(int))
            {
                result = Convert.ToInt32(number, CultureInfo.InvariantCulture);
            }
            else if (typeof(TReturnType) == typeof(long))
            {
                result = Convert.ToInt64(number, CultureInfo.InvariantCulture);
            }
            else if (typeof(TReturnType) == typeof(ushort))
            {
                result = Convert.ToUInt16(number, CultureInfo.InvariantCulture);
            }
            else if (typeof(TReturnType) == typeof(uint))
            {
                result = Convert.ToUInt32(number, CultureInfo.InvariantCulture);
            }
            else if (typeof(TReturnType) == typeof(ulong))
            {
                result = Convert.ToUInt64(number, CultureInfo.InvariantCulture);
            }
            else if (typeof(TReturnType) == typeof(float))
            {
                result = Convert.ToSingle(number, CultureInfo.InvariantCulture);
            }

            return (TReturnType)result;
        }

        public static bool GetBoolean(string expression)
        {
            if (string.IsNullOrWhiteSpace(expression)) return false;

            // Numeric text counts as true only when it is exactly "1", so "2" and "1.0" are false;
            // other text goes to bool.TryParse, which ignores case, and unparsable text is false.
            if (IsNumeric(expression)) return expression.Equals("1", StringComparison.OrdinalIgnoreCase);

            bool result;
            var ok = bool.TryParse(expression, out result);

            return ok ? result : false;
        }
    }
}
