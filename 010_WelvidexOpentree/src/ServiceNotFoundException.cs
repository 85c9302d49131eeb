using System;
using System.Net.Http;
using System.Net.WebSockets;
using System.Security.Authentication;

namespace Welvidex.Opentree
{
	  /// <summary>
	  /// An exception class that is thrown to signal something went wrong while connecting to a backend service.
	  /// </summary>
	  /// <inheritdoc />
	  [Serializable]
    public class ServiceNotFoundException : HttpRequestException
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="ServiceNotFoundException"/> class.
        /// </summary>
        public ServiceNotFoundException() : base(string.Empty) { }

        /// <summary>
        /// Initialises a new instance of the <see cref="ServiceNotFoundException"/> class.
        /// </summary>
        /// <param name="message">Message string.</param>
        public ServiceNotFoundException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="ServiceNotFoundException"/> class.
        /// </summary>
        /// <param name="message">Message string.</param>
        /// <param name="innerException">The inner exception.</param>
        public ServiceNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
