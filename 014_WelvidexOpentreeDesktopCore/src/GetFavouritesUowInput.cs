/*
 * Bundles the connection and cancellation token needed by GetFavouritesUow.
 */
using System;
using System.Threading;

using Welvidex.Opentree.Application;

using IocType = Autofac.Extras.Bootstrap.IocTypeAttribute;

namespace Welvidex.Opentree.Desktop.Core
{
    public class GetFavouritesUowInput
    {
        #region Properties

        public IClusterModel Connection { get; }


        public CancellationToken CancellationToken { get; }

        #endregion Properties

        #region Constructor(s)

        public GetFavouritesUowInput(IClusterModel connection, CancellationToken cancellationToken)
        {
            // A null connection is rejected at construction. The token is stored as given, so
            // passing default means the fetch cannot be cancelled.
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }

        #endregion Constructor(s)
    }

}
