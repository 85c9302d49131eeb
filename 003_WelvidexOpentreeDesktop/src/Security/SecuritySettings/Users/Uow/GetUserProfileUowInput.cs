/*
 * Immutable input for the user profile unit of work: a cluster connection, which must not be null,
 * and a cancellation token, which is a struct and so is stored without a check.
 */
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop.Security.SecuritySettings.Users.Uow
{
    public class GetUserProfileUowInput
    {
        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public GetUserProfileUowInput(
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
