/*
 * Enum and sequence helpers: DistinctBy filters a sequence by key, GetValues lists an enum's
 * constants through reflection, and the parse methods turn an object into an enum value.
 * GetEnumValue uses TypeHelper.IsNumeric to choose between numeric conversion and parsing by name,
 * and its overload with a default turns any failure into that default.
 */
namespace Welvidex.Opentree.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    public static class EnumHelper
    {
        /// <summary>
        /// Lazily yields the first element seen for each key, using the key type's default
        /// equality; for keys 1, 2, 1 the first and second elements are kept and the third is
        /// skipped.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(
            this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var knownKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                if (knownKeys.Add(keySelector(element)))
                    yield return element;
            }
        }

        public static IEnumerable<TEnumType> GetValues<TEnumType>() where TEnumType : Enum
        {
            var enumType = typeof(TEnumType);

            // The Enum constraint still admits System.Enum itself, which is not an enum type, so
            // this check can throw.
            if (!enumType.IsEnum)
            {
                throw new ArgumentException("Type '" + enumType.Name + "' is not an enum");
            }

            // An enum's constants are its literal static fields; the instance field value__ is not
            // literal and is filtered out.
            return enumType.GetFields()
                .Where(f => f.IsLiteral)
                .Select(f => f.GetValue(enumType))
                .Cast<TEnumType>();
        }

        public static IEnumerable<object> GetValues(Type enumType)
        {
            if (enumType == null) throw new ArgumentNullException(nameof(enumType));

            if (!enumType.IsEnum)
            {
                throw new ArgumentException("Type '" + enumType.Name + "' is not an enum");
            }

            return enumType.GetFields()
                .Where(f => f.IsLiteral)
                .Select(f => f.GetValue(enumType));
        }

        public static TReturnType Parse<TReturnType>(object input, bool ignoreCase = false, TReturnType defaultValue = default(TReturnType)) where TReturnType : Enum
        {
            if (input == null) throw new ArgumentNullException(nameof(input));

            return (TReturnType)Enum.Parse(typeof(TReturnType), Convert.ToString(input, System.Globalization.CultureInfo.InvariantCulture), ignoreCase);
        }

        public static string GetName<TEnumType>(TEnumType input)
        {
            return Enum.GetName(typeof(TEnumType), input);
        }

        public static TEnumType GetEnumValue<TEnumType>(object input) where TEnumType : Enum
        {
            // A numeric input such as 2 or "2" goes through Enum.ToObject, which also accepts
            // values that have no defined name; anything else is parsed by name, ignoring case.
            return (TypeHelper.IsNumeric(input))
                ? (TEnumType)Enum.ToObject(typeof(TEnumType), Convert.ToInt32(input, System.Globalization.CultureInfo.InvariantCulture))
                : Parse<TEnumType>(input, true, default(TEnumType));
        }

        public static TEnumType GetEnumValue<TEnumType>(object input, TEnumType defaultResult) where TEnumType : Enum
        {
            try
            {
                return GetEnumValue<TEnumType>(input);
            }
            catch
            {
                return defaultResult;
            }
        }
    }
}
