/*
 * Immutable holder that passes a single cancellation token into a view model's constructor as that
 * view model's input.
 */
namespace Welvidex.Opentree.Desktop
{
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.Core;
    using System.Threading;
    using Autofac.Extras.Bootstrap;

    public class ConnectPageViewModelInput
    {
        public CancellationToken CancellationToken { get; }

        public ConnectPageViewModelInput(CancellationToken cancellationToken)
        {
            this.CancellationToken = cancellationToken;
        }
    }
}
