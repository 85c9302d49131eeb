using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// An export event, recording the machine and the target folder.
    /// </summary>
    public class ExportDocumentHistoryEventDto : IHistoryEvent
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
        /// Gets the name of the machine on which the document was exported from.
        /// </summary>
        public string MachineName { get; set; }

        /// <summary>
        /// Gets the full local folder name where the file was exported to.
        /// </summary>
        public string LocalPath { get; set; }
    }
}
