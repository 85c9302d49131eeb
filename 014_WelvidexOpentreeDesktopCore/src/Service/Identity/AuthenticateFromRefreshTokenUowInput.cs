/*
 * Holds the values one refresh-token authentication needs, and rejects bad values at construction
 * so the unit of work can pass them on without checking again.
 */
using System;
using System.Threading;



namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    public class AuthenticateFromRefreshTokenUowInput
    {
        public Guid SessionId { get; }

        public string RefreshToken { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public AuthenticateFromRefreshTokenUowInput(Guid sessionId, string refreshToken, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty Guid is reported as ArgumentNullException rather than ArgumentException, so
            // callers that catch by exception type must expect the null variant.
            if (sessionId == Guid.Empty)
                throw new ArgumentNullException(nameof(sessionId));

            // Null, empty and whitespace-only tokens all fail here; for example, a token of " "
            // throws.
            if (string.IsNullOrWhiteSpace(refreshToken))
                throw new ArgumentNullException(nameof(refreshToken));

            this.SessionId = sessionId;

            this.RefreshToken = refreshToken;

            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));

            // CancellationToken is a struct, so it gets no null check; default(CancellationToken)
            // is accepted and never signals cancellation.
            this.CancellationToken = cancellationToken;
        }
    }
}
