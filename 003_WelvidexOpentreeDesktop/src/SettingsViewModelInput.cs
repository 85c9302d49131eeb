/*
 * Bundles what a settings view model needs: the view's id, the cluster connection and a
 * cancellation token. Construction rejects an empty Guid and a null connection, and the token is
 * stored as given.
 */
using Welvidex.Opentree.Desktop.Common;
using Serilog;
using System;

namespace Welvidex.Opentree.Desktop
{
    public class SettingsViewModelInput
    {
        public Guid ViewId { get; }
        public Welvidex.Opentree.IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public SettingsViewModelInput(Guid viewId, Welvidex.Opentree.IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty) throw new ArgumentNullException(nameof(viewId));
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
