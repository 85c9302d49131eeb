using System;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Thrown when the identity service does not issue a token.
    /// </summary>
    [Serializable]
    public class AuthenticationFailedException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationFailedException"/> class.
        /// </summary>
        public AuthenticationFailedException()
            : base("Authentication failed")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationFailedException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public AuthenticationFailedException(string message)
            : base(message)
        {
        }
    }
}
