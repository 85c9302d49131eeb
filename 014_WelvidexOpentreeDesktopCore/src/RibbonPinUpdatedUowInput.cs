/*
 * Immutable arguments for RibbonPinUpdatedUow: the pinned state plus the connection and token for
 * the remote call.
 */
using System;
using System.Threading;

using Welvidex.Opentree.Application;

using IocType = Autofac.Extras.Bootstrap.IocTypeAttribute;

namespace Welvidex.Opentree.Desktop.Core
{
    public class RibbonPinUpdatedUowInput
    {
        #region Properties

        public bool IsRibbonPinned { get; }

        public IClusterModel Connection { get; }


        public CancellationToken CancellationToken { get; }

        #endregion Properties

        #region Constructor(s)

        public RibbonPinUpdatedUowInput(bool isRibbonPinned, IClusterModel connection, CancellationToken cancellationToken)
        {
            this.IsRibbonPinned = isRibbonPinned;
            // Only the connection is checked for null. The boolean has no invalid value and the
            // token is stored as given.
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }

        #endregion Constructor(s)
    }
}
