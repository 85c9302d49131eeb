/*
 * Holds just the connection and cancellation token for SidePanelClosedUow. A null connection is
 * rejected at construction.
 */
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop.Core
{
    public class SidePanelClosedUowInput
    {
        #region Properties

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        #endregion Properties

        #region Constructor(s)

        public SidePanelClosedUowInput(IClusterModel connection, CancellationToken cancellationToken)
        {
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // The token is stored as given, so default makes the call non-cancellable.
            this.CancellationToken = cancellationToken;
        }

        #endregion Constructor(s)
    }

}
