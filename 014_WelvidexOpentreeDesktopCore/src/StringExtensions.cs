namespace Welvidex.Opentree.Desktop.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>Encapsulated methods to extended string extensions.</summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Matched after lower-casing and with no trimming, so " true" matches neither list.
        /// </summary>
        private static readonly List<string> trueValues = new List<string>
        {
            "true",
            "1",
            "-1"
        };

        private static readonly List<string> falseValues = new List<string>
        {
            "false",
            "0"
        };

        /// <summary>Converts a string to a boolean value determining no input evauluation.</summary>
        /// <param name="inputString">String source value to evaluate based on fixed valid evaulations for <c>true</c> or <c>false</c>.</param>
        /// <returns>Boolean value of string; if the string does not conform to a valid structure, a null value is returned.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="inputString"/> is null.</exception>
        public static bool? ToBoolean(this string inputString)
        {
            // Whitespace-only input also throws ArgumentNullException, not only null.
            if (string.IsNullOrWhiteSpace(inputString))
            {
                throw new ArgumentNullException(nameof(inputString));
            }

            // ToLower uses the current culture, so the match can depend on the user's locale.
            if (trueValues.Contains(inputString.ToLower()))
            {
                return true;
            }

            if (falseValues.Contains(inputString.ToLower()))
            {
                return false;
            }

            // Text in neither list gives null; it is not treated as false.
            return null;
        }

        /// <summary>Converts a string to a boolean value, with default value on no input or value evaulation.</summary>
        /// <param name="inputString">String source value to evaluate based on fixed valid evaulations for <c>true</c> or <c>false</c>.</param>
        /// <param name="defaultValue">The default value to return when all other evaulations fail.</param>
        /// <returns>Boolean value of string; if the string does not conform to a valid structure, a default value is returned.</returns>
        public static bool ToBoolean(this string inputString, bool defaultValue)
        {
            // Unlike the single-argument overload, null or blank input returns the default instead
            // of throwing.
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

            // Text in neither list also falls back to the default, so "yes" returns defaultValue.
            return defaultValue;
        }

        /// <summary>Determines whether a string instance ends with the specified character.</summary>
        /// <param name="source">The <see cref="System.String" /> instance to compare against. If <c>null</c> throws an <c>ArgumentNullException</c>.</param>
        /// <param name="input">The <see cref="System.Char" /> to compare ending of string.</param>
        /// <returns><c>true</c> if the string ends with the comparison character value; otherwise <c>false</c>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        public static bool EndsWith(this string source, char input)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // Uses a current-culture comparison. If the framework's string type has a matching
            // instance method, the compiler calls that instead of this extension.
            return source.EndsWith(input.ToString(CultureInfo.InvariantCulture), StringComparison.CurrentCulture);
        }

        /// <summary>Determines whether a string instance contains the specified character.</summary>
        /// <param name="source">The <see cref="System.String" /> instance being evaluated whether it contains a character. If <c>null</c> throws an <c>ArgumentNullException</c>.</param>
        /// <param name="input">The <see cref="System.Char" /> to search for.</param>
        /// <returns><c>true</c> if the specified character is in the string; otherwise <c>false</c>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        public static bool Contains(this string source, char input)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // If the framework's string type has a Contains(char) instance method, calls with a
            // char bind to it and never reach this extension.
            return source.Contains(input.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>Determines whether a string instance contains the specified string with casing rules.</summary>
        /// <param name="source">The <see cref="System.String" /> instance being evaluated whether it contains a string. If <c>null</c> throws an <c>ArgumentNullException</c>.</param>
        /// <param name="input">The <see cref="System.String" /> to search for.</param>
        /// <param name="caseSensitive">if set to <c>true</c> the comparison is case-sensitive; otherwise the comparison ignores casing.</param>
        /// <returns><c>true</c> if the specified string is in the instance; otherwise <c>false</c>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        public static bool ContainsCaseSensitive(this string source, string input, bool caseSensitive = false)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (caseSensitive)
            {
                // Case-sensitive mode passes input straight through, so a null input throws here.
                return source.Contains(input);
            }

            // In case-insensitive mode, a null or blank input becomes an empty search string,
            // which every source contains.
            string compareString = string.IsNullOrWhiteSpace(input) ? string.Empty : input.ToLowerInvariant();
            return source.ToLowerInvariant().Contains(compareString);
        }

        /// <summary>Determines whether a string instance ends with the specified character.</summary>
        /// <param name="source">The <see cref="System.String" /> instance to compare against. If <c>null</c> throws an <c>ArgumentNullException</c>.</param>
        /// <param name="input">The <see cref="System.Char" /> to compare ending of string.</param>
        /// <param name="comparison">One of the enumeration values that specifies how the strings will be compared.</param>
        /// <returns><c>true</c> if the string ends with the comparison character value; otherwise <c>false</c>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        public static bool EndsWith(this string source, char input, StringComparison comparison)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            return source.EndsWith(input.ToString(CultureInfo.InvariantCulture), comparison);
        }

        /// <summary>Determines whether a string instance ends with the specified character.</summary>
        /// <param name="source">The <see cref="System.String" /> instance to compare against. If <c>null</c> throws an <c>ArgumentNullException</c>.</param>
        /// <param name="input">The <see cref="System.Char" /> to compare ending of string.</param>
        /// <param name="ignoreCase">if set to <c>true</c> ignore case sensitivity.</param>
        /// <param name="culture">The culture.</param>
        /// <returns><c>true</c> if the string ends with the comparison character value; otherwise <c>false</c>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        public static bool EndsWith(this string source, char input, bool ignoreCase, CultureInfo culture)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            return source.EndsWith(input.ToString(CultureInfo.InvariantCulture), ignoreCase, culture);
        }

        /// <summary>Gets the left portion of the string at a specific number of character count.</summary>
        /// <param name="source">The string to get the left of.</param>
        /// <param name="length">The length to get.</param>
        /// <returns>The part of the string starting from 0 and finishing at the <c>length</c> specified.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">The length of <paramref name="source" /> is exceeded.</exception>
        public static string Left(this string source, int length)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // A length beyond the source length throws ArgumentOutOfRangeException.
            return source.Substring(0, length);
        }

        /// <summary>Gets the right portion of the string at a specific number of character count.</summary>
        /// <param name="source">The string to get the right of.</param>
        /// <param name="length">The length to get.</param>
        /// <returns>The part of the string starting from the right at a number of <c>length</c> specified.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">The length of <paramref name="source" /> is exceeded.</exception>
        public static string Right(this string source, int length)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // Example: "abcdef".Right(2) gives "ef". A length beyond the source length throws
            // ArgumentOutOfRangeException.
            return source.Substring(source.Length - length, length);
        }

        /// <summary>Formats a string removing internal capitalised words.</summary>
        /// <param name="source">String value being evaluated.</param>
        /// <param name="replaceValue">Text to insert where upper case characters are found.</param>
        /// <returns>Formatted string.</returns>
        public static string FormatInternalCapitalWord(this string source, string replaceValue = " ")
        {
            // Null, blank or a blank replacement returns the source unchanged.
            if (string.IsNullOrWhiteSpace(source) || string.IsNullOrWhiteSpace(replaceValue))
            {
                return source;
            }

            // Only ASCII capitals A to Z count, and each capital is split on its own, so "ID"
            // becomes "I D".
            Regex rx = new Regex("[A-Z]{1}", RegexOptions.Singleline);
            // The value goes before every capital, including the first. Trim removes it only when
            // it is whitespace: "FirstName" gives "First Name", but with "_" gives "_First_Name".
            return rx.Replace(source, $"{replaceValue}$0").Trim();
        }

        /// <summary>Determines whether the specified source ends with a directory separator.</summary>
        /// <param name="source">The source.</param>
        /// <returns>The path with a terminating slash.</returns>
        public static string EnsureTrailingSlash(this string source)
        {
            // Same behaviour as PathHelper.EnsureTrailingSlash: blank input is returned as is and
            // the result is trimmed.
            return PathHelper.EnsureTrailingSlash(source);
        }
    }
}
