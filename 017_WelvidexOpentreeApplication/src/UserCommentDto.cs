using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Provides details about a comment made by a user about a document.
    /// </summary>
    public class UserCommentDto
    {
        /// <summary>
        /// Gets the friendly display name of the user making the comment.
        /// </summary>
        public string UserDisplayName { get; set; }

        /// <summary>
        /// Gets the timestamp (in UTC).
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Gets the comment.
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// Gets a markup document (e.g. a PDF or DWF) that adds
        /// additional information.
        /// </summary>
        public string Markup { get; set; }
    }
}
