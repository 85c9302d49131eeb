/*
 * Immutable arguments describing a window's new top-left position, plus the connection and
 * cancellation token, as in the other unit-of-work inputs.
 */
using System;
using System.Threading;

using Welvidex.Opentree.Application;

using IocType = Autofac.Extras.Bootstrap.IocTypeAttribute;

namespace Welvidex.Opentree.Desktop.Core
{
    public class WindowPositionChangedUowInput
    {
        #region Properties
        public double Left { get; }

        public double Top { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        #endregion Properties

        #region Constructor(s)

        public WindowPositionChangedUowInput(double left, double top, IClusterModel connection, CancellationToken cancellationToken)
        {
            // Left and Top are stored unchecked, so NaN, infinities or negative coordinates pass
            // through. Only a null connection throws.
            this.Left = left;
            this.Top = top;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }

        #endregion Constructor(s)
    }
}
