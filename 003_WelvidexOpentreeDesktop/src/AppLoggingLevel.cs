using System;
using System.Globalization;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// How App reads the saved and the registry's log level; plain C#, so the tests compile this
    /// same file.
    /// </summary>
    internal static class AppLoggingLevel
    {
        /// <summary>
        /// The member that the input names, by name or by number, or defaultValue when it names none
        /// (null included).
        /// </summary>
        public static T Parse<T>(this object input, bool ignoreCase, T defaultValue) where T : struct, Enum
        {
            return Enum.TryParse(Convert.ToString(input, CultureInfo.InvariantCulture), ignoreCase, out T value) && Enum.IsDefined(value)
                ? value
                : defaultValue;
        }
    }
}
