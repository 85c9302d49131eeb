using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A document open event, recording the application that was used.
    /// </summary>
    public class OpenDocumentHistoryEventDto : IHistoryEvent
    {
        /// <summary>
        /// Gets the document id.
        /// </summary>
        public long DocumentId { get; set; }

        /// <summary>
        /// Gets the date.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets the user identifier.
        /// </summary>
        public long UserId { get; set; }

        /// <summary>
        /// Gets the display name of the user.
        /// </summary>
        public string UserDisplayName { get; set; }

        /// <summary>
        /// Gets the name of the application used to open the file.
        /// </summary>
        public string ApplicationName { get; set; }
    }
}
