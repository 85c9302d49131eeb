/*
 * Holds the view id, cluster connection and cancellation token given to the settings ribbon group.
 * Its constructor throws ArgumentNullException for Guid.Empty or a null connection, so both values
 * are always set once it is built.
 */
using Welvidex.Opentree.Desktop.Common;
using System;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    internal class SettingsRibbonGroupViewModelInput
    {
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public SettingsRibbonGroupViewModelInput(Guid viewId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
