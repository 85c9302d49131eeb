using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace
namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// HTTP extension methods to help create/build/construct HTTP related items
    /// </summary>
    public static class HttpMessageExtensions
    {
        #region Static Fields

        /// <summary>
        /// The metadata header key.
        /// </summary>
        private const string _metadataHeaderKey = "Opentree-Metadata";

        #endregion

        #region Static Properties

        /// <summary>
        /// Gets or sets the type of the content that will be used by default for serialization.
        /// </summary>
        public static string DefaultContentType { get; set; } = "application/json";

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Adds *Metadata* (DTO) to the <see cref="HttpContent.Headers"/> of the <see cref="HttpContent"/>
        /// specified.
        /// This information is added as JSON, the name of the header is "Opentree-Metadata"
        /// </summary>
        /// <param name="content">
        /// <see cref="HttpContent"/> for which we want to set the headers for
        /// </param>
        /// <param name="dto">
        /// The DTO.
        /// </param>
        /// <param name="serializerSettings">
        /// The serializer Settings.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="dto"/> is null
        /// </exception>
        public static void SetMetadataDto(this HttpContent content, object dto, JsonSerializerSettings serializerSettings = null)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            // The header value is the DTO as JSON. Null settings fall back to Json.NET defaults.
            content.Headers.Add(_metadataHeaderKey, JsonConvert.SerializeObject(dto, serializerSettings));
        }

        /// <summary>
        /// Try to get the metadata DTO from the this request.
        /// </summary>
        /// <param name="request">
        /// Request to get Metadata from
        /// </param>
        /// <param name="serializerSettings">
        /// The serializer settings.
        /// </param>
        /// <typeparam name="TMetadataType">
        /// Type of DTO to deserialise the content into
        /// </typeparam>
        /// <returns>
        /// The deserialised object as <typeparamref name="TMetadataType"/> or the default of the type.
        /// </returns>
        public static TMetadataType TryGetMetadataDto<TMetadataType>(
            this HttpRequestMessage request,
            JsonSerializerSettings serializerSettings = null)
        {
            IEnumerable<string> values = new List<string>();
            // Request headers are checked first. TryGetValues replaces the initial list and sets
            // null when the header is absent.
            request.Headers.TryGetValues(_metadataHeaderKey, out values);

            if (values == null || !values.Any())
            {
                // Falls back to content headers. Null content leaves values null, which the check
                // below handles.
                request.Content?.Headers.TryGetValues(_metadataHeaderKey, out values);
            }

            // Only the first header value is deserialized. An absent header yields default, for
            // example null for reference types.
            return values != null && values.Any()
                       ? JsonConvert.DeserializeObject<TMetadataType>(values.First(), serializerSettings)
                       : default(TMetadataType);
        }

        /// <summary>
        /// Try to get the metadata DTO from the this response.
        /// </summary>
        /// <typeparam name="TMetadataType">
        /// Type of DTO to deserialise the header into
        /// </typeparam>
        /// <param name="response">
        /// Response to get Metadata from
        /// </param>
        /// <param name="serializerSettings">
        /// The serializer settings.
        /// </param>
        /// <returns>
        /// The deserialised object as <typeparamref name="TMetadataType"/> or the default of the type.
        /// </returns>
        public static TMetadataType TryGetMetadataDto<TMetadataType>(
            this HttpResponseMessage response,
            JsonSerializerSettings serializerSettings = null)
        {
            IEnumerable<string> values;
            response.Headers.TryGetValues(_metadataHeaderKey, out values);

            if (values == null || !values.Any())
            {
                // Unlike the request overload, Content is dereferenced without a null check.
                response.Content.Headers.TryGetValues(_metadataHeaderKey, out values);
            }

            return values != null && values.Any()
                       ? JsonConvert.DeserializeObject<TMetadataType>(values.First(), serializerSettings)
                       : default(TMetadataType);
        }

        #endregion

        /// <summary>
        /// Some sort of DTO instance to serialise with the specified <see cref="DefaultContentType"/>.
        /// </summary>
        /// <typeparam name="TDto">
        /// The DTO Type
        /// </typeparam>
        /// <param name="dto">
        /// The DTO.
        /// </param>
        /// <returns>
        /// The <see cref="HttpContent"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The DTO is null.
        /// </exception>
        public static HttpContent GetContent<TDto>(TDto dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            // Reads DefaultContentType at call time, so changing the static property affects every
            // later call.
            return GetContent(dto, DefaultContentType);
        }

        /// <summary>
        /// Some sort of DTO instance to serialise with the specified contentType (JSON or protobuf).
        /// </summary>
        /// <typeparam name="TContentDtoType">
        /// The DTO Type
        /// </typeparam>
        /// <param name="dto">
        /// The DTO.
        /// </param>
        /// <param name="contentType">
        /// <see cref="HttpContent.Headers"/> content type.
        /// </param>
        /// <returns>
        /// The <see cref="HttpContent"/>.
        /// </returns>
        public static HttpContent GetContent<TContentDtoType>(TContentDtoType dto, string contentType)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            // A whitespace-only content type is rejected the same way as null or empty.
            if (string.IsNullOrEmpty(contentType) || string.IsNullOrEmpty(contentType.Trim()))
            {
                throw new ArgumentNullException(nameof(contentType));
            }

            // Matching is exact apart from case, so "application/json; charset=utf-8" falls
            // through to the exception.
            if (contentType.Equals("application/json", StringComparison.OrdinalIgnoreCase))
            {
                return new JsonContent(dto);
            }

            if (contentType.Equals("application/x-protobuf", StringComparison.OrdinalIgnoreCase))
            {
                return new ProtoBufContent(dto);
            }

            throw new UnexpectedTypeException("Unexpected content type: " + contentType);
        }

        /// <summary>
        /// Retrieve the <typeparamref name="TResultType"/> from the specified
        /// <see cref="HttpResponseMessage.Content"/> (stream, protobuf or JSON)
        /// </summary>
        /// <param name="response">
        /// The <see cref="HttpResponseMessage"/>
        /// </param>
        /// <param name="cancellationToken">
        /// <see cref="CancellationToken"/>
        /// </param>
        /// <typeparam name="TResultType">
        /// Type of object to de-serialise to
        /// </typeparam>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="response"/> is null
        /// </exception>
        /// <returns>
        /// A Task of type TResultType
        /// </returns>       
        public static async Task<TResultType> GetResult<TResultType>(this HttpResponseMessage response, CancellationToken cancellationToken)
        {
            if (response == null)
            {
                throw new ArgumentNullException(nameof(response));
            }

            // With no content type the result is default, even if a body is present.
            if (response.Content.Headers.ContentType == null)
            {
                return default(TResultType);
            }

            // Stream targets get the raw body before the media type is checked, so any content
            // type is accepted here.
            if (typeof(System.IO.Stream).IsAssignableFrom(typeof(TResultType)))
            {
                    return (TResultType)(object)(await response.Content.ReadAsStreamAsync());
            }

            if (response.Content.Headers.ContentType.MediaType.Equals(
                "application/x-protobuf",
                StringComparison.OrdinalIgnoreCase))
            {
                return ProtoBuf.Serializer.Deserialize<TResultType>(await response.Content.ReadAsStreamAsync(cancellationToken));
            }

            if (response.Content.Headers.ContentType.MediaType.Equals(
                "application/json",
                StringComparison.OrdinalIgnoreCase))
            {
                // JSON uses the shared WithAutoName settings, not caller-supplied ones.
                return JsonConvert.DeserializeObject<TResultType>(
                    await response.Content.ReadAsStringAsync(),
                    JsonSerializerConstants.Communication.WithAutoName);
            }

            // Any other media type raises UnexpectedTypeException, with the type named in the
            // message.
            throw new UnexpectedTypeException(response.Content.Headers.ContentType.MediaType + " was an unexpected response content type");
        }
    }
}
