/*
 * Holds the values one credential authentication needs, and rejects an empty session id, null
 * credentials or a null connection when it is constructed.
 */
using System;
using System.Threading;




namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    public class AuthenticateUowInput
    {
        public System.Guid SessionId { get; }

        public AuthenticationCredentials Credentials { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public AuthenticateUowInput(Guid sessionId, AuthenticationCredentials credentials, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty Guid throws ArgumentNullException here, the same as a null reference would.
            if (sessionId == Guid.Empty)
                throw new ArgumentNullException(nameof(sessionId));

            this.SessionId = sessionId;

            // Credentials are only checked for null; their contents are not examined here.
            this.Credentials = credentials ?? throw new ArgumentNullException(nameof(credentials));

            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));

            // A default CancellationToken is accepted and never cancels the sign-in.
            this.CancellationToken = cancellationToken;
        }
    }
}
