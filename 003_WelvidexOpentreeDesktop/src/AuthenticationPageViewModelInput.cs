/*
 * Bundles an automatic-authentication flag and a cancellation token into one object whose get-only
 * values are fixed once by the constructor.
 */
using System.Threading;

namespace Welvidex.Opentree.Desktop
{
    public class AuthenticationPageViewModelInput
    {
        public bool AutomaticAuthentication { get; }

        public CancellationToken CancellationToken { get; }

        public AuthenticationPageViewModelInput(bool automaticAuthentication, CancellationToken cancellationToken)
        {
            AutomaticAuthentication = automaticAuthentication;

            CancellationToken = cancellationToken;
        }
    }
}
