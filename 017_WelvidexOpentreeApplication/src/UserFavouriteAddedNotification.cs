using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Notification sent when a user marks a dms object as their favourite
    /// </summary>
    [Serializable]
    public class UserFavouriteAddedNotification : INotification
    {
        /// <summary>
        /// Gets or sets the id of the user setting the document favourite
        /// </summary>
        public long UserId { get; set; }

        /// <summary>
        /// Gets or sets the favourite added
        /// </summary>
        public UserFavouriteDto Favourite { get; set; }

        /// <summary>
        /// Gets or sets the action message
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// Gets or sets the context message
        /// </summary>
        public string Context { get; set; }

        /// <summary>
        /// Gets or sets the user's display name
        /// </summary>
        public string UserDisplayName { get; set; }
    }
}
