using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Notification sent when a user removes a favourite dms object
    /// </summary>
    [Serializable]
    public class UserFavouriteRemovedNotification : INotification
    {
        /// <summary>
        /// Gets or sets the id of the user removing the document favourite
        /// </summary>
        public long UserId { get; set; }

        /// <summary>
        /// Gets or sets the type of favourite being removed
        /// </summary>
        public UserFavouriteTypeDto Type { get; set; }

        /// <summary>
        /// Gets or sets the instance id of the favourite removed
        /// </summary>
        public long InstanceId { get; set; }

        /// <summary>
        /// Gets or sets the object id of the favourite removed
        /// </summary>
        public long ObjectId { get; set; }

        /// <summary>
        /// Gets or sets the action notice message
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// Gets or sets the context notification message
        /// </summary>  
        public string Context { get; set; }

        /// <summary>
        /// Gets or sets the user's display name
        /// </summary>
        public string UserDisplayName { get; set; }
    }
}
