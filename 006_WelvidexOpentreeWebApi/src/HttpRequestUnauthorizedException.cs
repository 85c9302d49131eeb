using System;
using System.Net;
using System.Net.Http;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Thrown by <see cref="HttpResponseMessageExtensions.VerifyResponse"/> for a 401 (Unauthorized) response.
    /// </summary>
    [Serializable]
    public class HttpRequestUnauthorizedException : HttpRequestException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HttpRequestUnauthorizedException"/> class.
        /// </summary>
        public HttpRequestUnauthorizedException()
            : base(HttpStatusCode.Unauthorized.ToString(), null, HttpStatusCode.Unauthorized)
        {
        }
    }
}
