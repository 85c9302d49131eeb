using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace
namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Json serializer helper class.
    /// </summary>
    public static class JsonSerialiserExtensions
    {
        /// <summary>
        /// Gets the serialised JSON content form the specified object.
        /// </summary>
        /// <param name="settings">
        /// Serialisation related settings
        /// </param>
        /// <param name="item">
        /// Object to be serialised into Json
        /// </param>
        /// <returns>
        /// Serialised json string.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="settings"/> is null or
        /// <paramref name="item"/> is null
        /// </exception>
        public static StringContent GetContent(this JsonSerializerSettings settings, object item)
        {
            // The body is UTF-8 with media type application/json, serialized with the given
            // settings.
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // Serialise
            return new StringContent(settings.Serialise(item), Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// Serialises specified object to JSON .
        /// </summary>
        /// <param name="settings">
        /// Serialisation related settings
        /// </param>
        /// <param name="item">
        /// Object to be serialised into Json
        /// </param>
        /// <returns>
        /// Serialised json string.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="settings"/> is null or
        /// <paramref name="item"/> is null
        /// </exception>
        public static string Serialise(this JsonSerializerSettings settings, object item)
        {
            // A null item throws instead of serializing to the JSON literal null.
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // Serialise
            return JsonConvert.SerializeObject(item, settings);
        }
    }
}
