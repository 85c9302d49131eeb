/*
 * Gathers what an authenticate command needs: a session id, credentials, the cluster connection
 * and a cancellation token. The shorter constructor fills in DefaultCredentials.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Serilog;

namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    public class AuthenticateCommandInput
    {
        public Guid SessionId { get; }
        public AuthenticationCredentials Credentials { get; }

        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public AuthenticateCommandInput(Guid sessionId, AuthenticationCredentials credentials, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty session id is refused before any other argument is checked.
            if (sessionId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(sessionId));
            }

            SessionId = sessionId;
            // Connection is checked before credentials. If both are null, the exception names
            // connection.
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            Credentials = credentials ?? throw new ArgumentNullException(nameof(credentials));
            CancellationToken = cancellationToken;
        }

        /// <summary>
        /// The credentials are a new DefaultCredentials for each input, so only the session id and
        /// connection must be supplied.
        /// </summary>
        public AuthenticateCommandInput(Guid sessionId, IClusterModel clusterModel, System.Threading.CancellationToken cancellationToken) : this(sessionId, new DefaultCredentials(), clusterModel, cancellationToken)
        {
        }
    }
}
