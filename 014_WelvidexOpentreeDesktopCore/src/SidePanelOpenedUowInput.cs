/*
 * Immutable arguments for SidePanelOpenedUow: the identifier of the opened panel, the connection
 * and the cancellation token.
 */
using System;
using System.Threading;

using Welvidex.Opentree.Application;

using IocType = Autofac.Extras.Bootstrap.IocTypeAttribute;

namespace Welvidex.Opentree.Desktop.Core
{
    public class SidePanelOpenedUowInput
    {
        #region Properties

        public ISidePanelIdentifier SidePanelIdentifier { get; }

        public IClusterModel Connection { get; }


        public CancellationToken CancellationToken { get; }

        #endregion Properties

        #region Constructor(s)

        public SidePanelOpenedUowInput(ISidePanelIdentifier sidePanelIdentifier, IClusterModel connection, CancellationToken cancellationToken)
        {
            // A null identifier or connection throws here, so Run can pass both on without checks.
            // The identifier is checked first, so with both null the identifier error is the one
            // reported.
            this.SidePanelIdentifier = sidePanelIdentifier ?? throw new ArgumentNullException(nameof(sidePanelIdentifier));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }

        #endregion Constructor(s)
    }
}
