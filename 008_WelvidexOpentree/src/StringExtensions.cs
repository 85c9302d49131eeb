using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;
using System.Globalization;
using Welvidex.Opentree.Core;

namespace Welvidex.Opentree
{
    public static class StringExtensions
    {
        #region static members

        /// <summary>
        /// Matching is done against the lowercased input, so "TRUE" matches but " true" with
        /// padding does not. "-1" is accepted as true.
        /// </summary>
        private static List<string> trueValues = new List<string>()
        {
            "true", "1", "-1"
        };

        private static List<string> falseValues = new List<string>()
        {
            "false", "0"
        };

        #endregion

        /// <summary>
        /// Parse the source string into a Boolean value. Values that are not recognised return null.
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static bool? ToBoolean(this string inputString)
        {
            // Null or blank input throws instead of returning null, despite the null result used
            // for unrecognised values.
            if (string.IsNullOrWhiteSpace(inputString))
            {
                throw new ArgumentNullException(nameof(inputString));
            }

            // ToLower uses the current culture. Under some cultures, letters in an input such as
            // "TRUE" may lowercase differently and then fail to match.
            if (trueValues.Contains(inputString.ToLower()))
            {
                return true;
            }

            if (falseValues.Contains(inputString.ToLower()))
            {
                return false;
            }

            return null;
        }

        /// <summary>
        /// Parse the source string into a Boolean value. Values that are not recognised return the default value.
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static bool ToBoolean(this string inputString, bool defaultValue)
        {
            if (string.IsNullOrWhiteSpace(inputString))
            {
                return defaultValue;
            }

            if (trueValues.Contains(inputString.ToLower()))
            {
                return true;
            }

            if (falseValues.Contains(inputString.ToLower()))
            {
                return false;
            }

            return defaultValue;
        }

        /// <summary>
        /// Check if the string ends with the input param.
        /// Exists for clarity
        /// </summary>
        /// <param name="source"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool EndsWith(this string source, char input)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // This overload uses culture-sensitive comparison. Use the StringComparison overload
            // for ordinal matching.
            return source.EndsWith(input.ToString(CultureInfo.InvariantCulture), StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Check if the string contains the input param.
        /// Exists for clarity
        /// </summary>
        /// <param name="source"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool Contains(this string source, char input)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            return source.Contains(input.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// String contains method allowing case specified search
        /// </summary>
        /// <param name="source"></param>
        /// <param name="input"></param>
        /// <param name="caseSensitive">default false</param>
        /// <returns></returns>
        public static bool ContainsCaseSensitive(this string source, string input, bool caseSensitive = false)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (caseSensitive)
            {
                // A null input throws here, while the case-insensitive path below treats it as
                // empty.
                return source.Contains(input);
            }

            // Null or whitespace input becomes empty, and an empty string is contained in every
            // source, so the method returns true.
            var caseSensitiveInput = string.IsNullOrWhiteSpace(input) ? string.Empty : input.ToLowerInvariant();

            return source.ToLowerInvariant().Contains(caseSensitiveInput);
        }

        /// <summary>
        /// Check if the string ends with the input param.
        /// Exists for clarity
        /// </summary>
        /// <param name="source"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool EndsWith(this string source, char input, StringComparison comparison)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            return source.EndsWith(input.ToString(CultureInfo.InvariantCulture), comparison);
        }

        /// <summary>
        /// Check if the string ends with the input param.
        /// Exists for clarity
        /// </summary>
        /// <param name="source"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool EndsWith(this string source, char input, bool ignoreCase, CultureInfo culture)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            return source.EndsWith(input.ToString(CultureInfo.InvariantCulture), ignoreCase, culture);
        }

        /// <summary>
        /// Return the left hand side substring of the length defined.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string Left(this string source, int length)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // A length greater than source.Length, or a negative length, throws
            // ArgumentOutOfRangeException. No clamping is done.
            return source.Substring(0, length);
        }

        /// <summary>
        /// Return the right hand side substring of the length defined.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string Right(this string source, int length)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // For example, "abcdef".Right(2) gives "ef". A length greater than source.Length
            // throws.
            return source.Substring((source.Length - length), length);
        }

        /// <summary>
        /// Search for capital letters in a string and adds a delimiter where specified.
        /// For example "AllCapitals" becomes "All Capitals"
        /// </summary>
        /// <param name="source">The source string.</param>
        /// <param name="replaceValue">Optional, the delimiter to use. There will not be a space added.</param>
        /// <returns>The source string with a delimiter added where internal capital letters are found</returns>
        /// <remarks>This will add the delimiter before the capital letter, regardless of our changes to the string.</remarks>
        public static string FormatInternalCapitalWord(this string source, string replaceValue = " ")
        {
            if (string.IsNullOrWhiteSpace(source) || string.IsNullOrWhiteSpace(replaceValue))
            {
                return source;
            }

            // Only ASCII A–Z match. Each capital gets the delimiter, so "ABC" becomes "A B C", and
            // a leading capital's delimiter is removed by Trim.
            var replaceString = new Regex("[A-Z]{1}", RegexOptions.Singleline);

            // Trim also removes a leading delimiter only when that delimiter is whitespace.
            // Non-whitespace delimiters stay at the start.
            return replaceString.Replace(source, $"{replaceValue}${{0}}").Trim();
        }

        /// <summary>
        /// Ensure the trailing slash is found in the input string representing a valid path structure.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string EnsureTrailingSlash(this string source)
        {
            return PathHelper.EnsureTrailingSlash(source);
        }

    }
}
