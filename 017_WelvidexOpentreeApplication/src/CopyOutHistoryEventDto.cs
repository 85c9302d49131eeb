using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A copy-out event, recording the machine and the file path.
    /// </summary>
    public class CopyOutHistoryEventDto : IHistoryEvent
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
        /// Gets the name of the machine on which the document was copied out.
        /// </summary>
        public string MachineName { get; set; }

        /// <summary>
        /// Gets the full local file path where the file was copied out to.
        /// </summary>
        public string LocalPath { get; set; }

    }
}
