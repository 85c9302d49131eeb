namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents the request for setting the favourite status
    /// of a set or watch folder on a user
    /// </summary>
    public class SetUserFavouriteRequest
    {
        /// <summary>
        /// Gets or sets the type of favourite
        /// </summary>
        public UserFavouriteTypeDto Type { get; set; }

        /// <summary>
        /// Gets or sets the user favourites instance id
        /// </summary>
        public long InstanceId { get; set; }

        /// <summary>
        /// Gets or sets the user favourites object id
        /// </summary>
        public long ObjectId { get; set; }

        /// <summary>
        /// Gets or sets the favourite state
        /// </summary>
        public bool IsFavourite { get; set; }
    }
}
