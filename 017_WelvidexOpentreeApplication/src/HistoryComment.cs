using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// One comment in a history event, with optional markup.
    /// </summary>
    public class HistoryComment
    {
        /// <summary>
        /// Gets the user who made the comment
        /// </summary>
        public WebApi.UserClientIdentityDto User { get; set; }

        /// <summary>
        /// Gets the date and time (in UTC) at which the comment was made.
        /// </summary>
        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// Gets the comment on the version.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets any annotation markup to accompany it's comment.
        /// </summary>
        public HistoryMarkup Markup { get; set; }
    }
}
