using System.Collections.Generic;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Reads the signed-in user's favourites.
    /// </summary>
    public interface IGetFavouritesUow : IUnitOfWork<IEnumerable<UserFavouriteDto>>
    {
    }
}
