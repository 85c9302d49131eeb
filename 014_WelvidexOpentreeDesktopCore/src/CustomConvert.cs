/*
 * Converts between positive integers and letter strings in which A is 1 and Z is 26, with no zero
 * digit, as in spreadsheet column names. It also formats a byte count as a short size using units
 * of 1024.
 */
namespace Welvidex.Opentree.Desktop.Core
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Text;

    /// <summary>Extension methods for performing custom conversion.</summary>
    public static class CustomConvert
    {
        /// <summary>Converts a Base10 value to Base26 alphabetic string value.</summary>
        /// <param name="base10Source">Integer value to convert.</param>
        /// <returns>String value of Base26 numeric value.</returns>
        [DebuggerHidden]
        public static string ToBase26(long base10Source)
        {
            if (base10Source <= 0)
            {
                return string.Empty;
            }

            var depth = 1;
            long numeralValue = 0;
            var baseConversion = new StringBuilder();

            while (base10Source > 0)
            {
                // The remainder modulo 26^depth is the current digit scaled by 26^(depth-1). For
                // example, 28 gives 28 % 26 = 2, which is 'B'. Subtracting leaves 26, then 26 %
                // 676 = 26, and 26 / 26 = 1 gives 'A', so the result is "AB".
                numeralValue = base10Source % Convert.ToInt64(Math.Pow(26, depth));

                // A remainder of zero means the digit is Z (26), not zero. For example, 52 gives
                // 'Z', then 26 is left and becomes 'A', so the result is "AZ".
                if (numeralValue == 0)
                {
                    numeralValue = Convert.ToInt64(Math.Pow(26, depth));
                    baseConversion.Insert(0, "Z");
                }
                else
                {
                    baseConversion.Insert(0, Convert.ToChar(64 + (numeralValue / Convert.ToInt64(Math.Pow(26, depth - 1))), CultureInfo.InvariantCulture));
                }

                base10Source -= numeralValue;
                depth++;
            }

            return baseConversion.ToString();
        }

        /// <summary>Converts a Base26 numeric string to Base10 integer value.</summary>
        /// <param name="base26Source">String value of value to convert.</param>
        /// <returns>Integer value of Bas10 numeric value.</returns>
        [DebuggerHidden]
        public static long ToBase10(string base26Source)
        {
            // Null or whitespace input returns -1.
            long retVal = -1;

            if (!string.IsNullOrWhiteSpace(base26Source))
            {
                base26Source = base26Source.ToUpper(CultureInfo.InvariantCulture).Trim();

                // The leading letter's weight is 26^(length-1), and the rest is added recursively.
                // For example, "AB" is 26*1 + 2 = 28.
                retVal = Convert.ToInt64(Math.Pow(26, base26Source.Length - 1)) * Convert.ToInt64(base26Source[0] - 64);

                if (base26Source.Length > 1)
                {
                    retVal += ToBase10(base26Source.Substring(1));
                }
            }

            return retVal;
        }

        /// <summary>Converts the byte count to human readable size.</summary>
        /// <param name="byteCount">The byte count.</param>
        /// <returns>String representation of human readable byte count.</returns>
        /// <remarks>http://stackoverflow.com/questions/14488796/does-net-provide-an-easy-way-to-convert-bytes-to-kb-mb-gb-etc.</remarks>
        public static string ToHumanReadableFilesize(long byteCount)
        {
            string negative = byteCount < 0 ? "-" : "";
            double longBytes = byteCount < 0 ? -byteCount : byteCount;

            string unit;
            // Each threshold is a power of two, from 2^60 for EB down to 2^10 for KB. Each shift
            // is ten bits smaller than the unit, so the division by 1024 below finishes the
            // scaling. For example, 1572864 becomes 1536 after the shift and then "1.5 MB".
            if (byteCount >= 1152921504606846976L)
            {
                unit = "EB";
                longBytes = byteCount >> 50;
            }
            else if (byteCount >= 1125899906842624L)
            {
                unit = "PB";
                longBytes = byteCount >> 40;
            }
            else if (byteCount >= 1099511627776L)
            {
                unit = "TB";
                longBytes = byteCount >> 30;
            }
            else if (byteCount >= 1073741824)
            {
                unit = "GB";
                longBytes = byteCount >> 20;
            }
            else if (byteCount >= 1048576)
            {
                unit = "MB";
                longBytes = byteCount >> 10;
            }
            else if (byteCount >= 1024)
            {
                unit = "KB";
                longBytes = byteCount;
            }
            else
            {
                // Counts below 1024 are formatted as whole bytes.
                return byteCount.ToString(negative + "0 B");
            }

            longBytes = longBytes / 1024;
            // Shows at most three decimal places, followed by a space and the unit.
            return negative + longBytes.ToString("0.### ") + unit;
        }
    }
}
