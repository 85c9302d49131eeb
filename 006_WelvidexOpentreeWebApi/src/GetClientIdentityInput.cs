using System;
using Microsoft.AspNetCore.Http;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// GetClientIdentity input
    /// </summary>
    public class GetClientIdentityInput
    {
        /// <summary>
        /// HttpContext
        /// </summary>
        public HttpContext HttpContext { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GetClientIdentityInput"/> class.
        /// </summary>
        /// <param name="httpContext">HttpContext</param>
        public GetClientIdentityInput(HttpContext httpContext)
        {
            // Required here, so GetClientIdentityCommand can read HttpContext without a null
            // check.
            HttpContext = httpContext ?? throw new ArgumentNullException(nameof(httpContext));
        }
    }
}
