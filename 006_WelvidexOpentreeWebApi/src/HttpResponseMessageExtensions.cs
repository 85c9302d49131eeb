using Welvidex.Opentree.WebApi;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
// ReSharper disable once CheckNamespace

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Turns failed responses into exceptions and reads response bodies as JSON.
    /// </summary>
    public static class HttpResponseMessageExtensions
    {
        #region Public Methods and Operators

        /// <summary>
        /// This method will attempt, based on the content of the <see cref="HttpResponseMessage"/>, to identify whether
        /// or not the response was deemed to be a non-success.
        /// <para>
        /// If it is an invalid authorisation response the method will throw a <see cref="HttpRequestUnauthorizedException"/>.
        /// </para>
        /// <para>
        /// A HTTP Status Code of 400 (BadRequest) is considered to be an indication of a 'fault' -
        /// The method will attempt to load the content as an <see cref="Exception"/> and throw it. <seealso cref="WebApiFault"/>
        /// </para>
        /// <para>
        /// Any other status code will cause the method to call <see cref="HttpResponseMessage.EnsureSuccessStatusCode"/>
        /// </para>
        /// </summary>
        /// <param name="response">
        /// The response.
        /// </param>
        /// <exception cref="HttpRequestUnauthorizedException">
        /// The status code returned is a 401 - UnAuthorised
        /// </exception>
        /// <exception cref="HttpRequestException">
        /// The response was not a success ( <see cref="HttpStatusCode"/> 200-299 ) - <seealso cref="HttpResponseMessage.EnsureSuccessStatusCode"/>
        /// </exception>
        /// <exception cref="Exception">
        /// The response was a fault ( <see cref="HttpStatusCode"/> 400 ) and the content was a serialised <see cref="Exception"/>
        /// </exception>
        [DebuggerNonUserCode]
        public static async Task VerifyResponse(this HttpResponseMessage response)
        {
            if (response == null)
            {
                throw new ArgumentNullException(nameof(response));
            }

            // A 2xx response returns without its body being read.
            if (response.IsSuccessStatusCode)
            {
                return;
            }

            try
            {
                // A 401 is thrown before the body is read. It is not a JsonException, so it
                // escapes the catch below and reaches the retry policy in AbstractApi.
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new HttpRequestUnauthorizedException();
                }

                // Allow bad requests as a means of providing a 'Fault'
                if (response.StatusCode != HttpStatusCode.BadRequest)
                {
                    // Any failure other than 400 throws HttpRequestException here. Only 400 goes
                    // on to be parsed as a fault.
                    response.EnsureSuccessStatusCode();
                }

                string contentAsString = await response.Content.ReadAsStringAsync();

                // Quite often the response will have no content to return
                if (string.IsNullOrEmpty(contentAsString))
                {
                    // An empty 400 body throws here because there is nothing to deserialize.
                    response.EnsureSuccessStatusCode();
                }

                if (response.Content != null && response.Content.Headers.Any() && response.Content.Headers.ContentType != null)
                {
                    // Getting rid of leading characters that may appear when the error is output
                    // with ContentType: application/x-protobuf
                    if (response.Content.Headers.ContentType.MediaType.Equals("application/x-protobuf", StringComparison.OrdinalIgnoreCase)
                        && !string.IsNullOrEmpty(contentAsString)
                        && contentAsString.Contains(@"{"))
                    {
                        // Everything before the first '{' is dropped. For example, "xx{...}"
                        // becomes "{...}".
                        contentAsString = contentAsString.Substring(contentAsString.IndexOf('{'));
                    }

                    // The content is released once read. From here on only the string copy is
                    // used.
                    response.Content.Dispose();
                }

                // if we have gotten this far, we know that it must have failed
                string removeQuotesFromJson = (contentAsString.StartsWith("\"")) ? JsonConvert.DeserializeObject<string>(contentAsString) : contentAsString;
                // The Fault settings decide which types can be produced. A result that is not an
                // Exception becomes null through the as-cast.
                var exception = JsonConvert.DeserializeObject(removeQuotesFromJson, JsonSerializerConstants.Communication.Fault) as Exception;

                if (exception != null)
                    throw exception;

                // A 400 whose content is not an exception ends as HttpRequestException.
                response.EnsureSuccessStatusCode();
            }
            catch (JsonException)
            {
                // An unparsable fault body reports the status as HttpRequestException instead of a
                // JSON error.
                response.EnsureSuccessStatusCode();
            }
        }

        /// <summary>
        /// The deserialise this <see cref="HttpResponseMessage"/> into the specified type
        /// using the <see cref="JsonSerializerConstants"/>
        /// </summary>
        /// <param name="response">
        /// Instance of <see cref="HttpResponseMessage"/> to be deserialised
        /// </param>
        /// <typeparam name="TReturnType">
        /// Type of object that should be deserialised
        /// </typeparam>
        /// <returns>
        /// An object of type <typeparamref name="TReturnType"/> deserialised from the response content.
        /// </returns>
        public static async Task<TReturnType> Deserialize<TReturnType>(this HttpResponseMessage response)
        {
            // Uses the shared WithAutoName settings.
            TReturnType result = await response.Deserialize<TReturnType>(JsonSerializerConstants.Communication.WithAutoName);
            return result;
        }

        /// <summary>
        /// The deserialise.
        /// </summary>
        /// <typeparam name="TReturnType">
        /// Type of object that should be deserialised
        /// </typeparam>
        /// <param name="response">
        /// Instance of <see cref="HttpResponseMessage"/> to be deserialised
        /// </param>
        /// <param name="settings">
        /// The settings.
        /// </param>
        /// <returns>
        /// An object of type <typeparamref name="TReturnType"/> deserialised from the response content.
        /// </returns>
        public static async Task<TReturnType> Deserialize<TReturnType>(this HttpResponseMessage response, JsonSerializerSettings settings)
        {
            string content = await response.Content.ReadAsStringAsync();

            // The status code is not checked here, so an error body is deserialized like any
            // other.
            return JsonConvert.DeserializeObject<TReturnType>(content, settings);
        }

        #endregion
    }
}
