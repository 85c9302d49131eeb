/*
 * Immutable argument bundle for RemoveFavouritesUow, with the same shape and null checks as the
 * add-favourite input.
 */
using System;
using System.Threading;

using Welvidex.Opentree.Application;

using IocType = Autofac.Extras.Bootstrap.IocTypeAttribute;

namespace Welvidex.Opentree.Desktop.Core
{
    public class RemoveFavouritesUowInput
    {
        #region Properties

        public UserFavouriteDto Favourite { get; }

        public IClusterModel Connection { get; }


        public CancellationToken CancellationToken { get; }

        #endregion Properties

        #region Constructor(s)

        public RemoveFavouritesUowInput(UserFavouriteDto favourite, IClusterModel connection, CancellationToken cancellationToken)
        {
            // Both references are required, so a null favourite or connection fails at
            // construction rather than inside Run. The token may be default.
            this.Favourite = favourite ?? throw new ArgumentNullException(nameof(favourite));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }

        #endregion Constructor(s)
    }
}
