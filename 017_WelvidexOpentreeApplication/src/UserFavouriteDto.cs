namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Data transfer object for the UserFavourite class
    /// </summary>
    public class UserFavouriteDto
    {
        /// <summary>
        /// Gets or sets the type of favourite
        /// </summary>
        public UserFavouriteTypeDto Type { get; set; }

        /// <summary>
        /// Gets or sets the user favourite instance id
        /// </summary>
        public long InstanceId { get; set; }

        /// <summary>
        /// Gets or sets the user favourite object id
        /// </summary>
        public long ObjectId { get; set; }

        /// <summary>
        /// Gets or sets the user favourite name
        /// </summary>
        public string Name { get; set; }
    }
}
