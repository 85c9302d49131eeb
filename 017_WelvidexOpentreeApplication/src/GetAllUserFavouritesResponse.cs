using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents the response given to the client from a get all user favourites
    /// </summary>
    public class GetAllUserFavouritesResponse
    {
        /// <summary>
        /// Gets or sets the users favourites
        /// </summary>
        public List<UserFavouriteDto> Favourites { get; set; }
    }
}
