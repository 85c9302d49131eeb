using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A check-in event. Keywords and References list what changed and start empty.
    /// </summary>
    public class CheckInHistoryEventDto : IHistoryEvent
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
        /// Gets the name of the machine on which the document was checked in from.
        /// </summary>
        public string MachineName { get; set; }

        /// <summary>
        /// Gets the full path on the client of the file that was checked in.
        /// </summary>
        public string LocalPath { get; set; }

        /// <summary>
        /// Gets the list of modified keywords.
        /// </summary>
        public List<HistoryKeyword> Keywords { get; set; } = new List<HistoryKeyword>();

        /// <summary>
        /// Gets the list of modified references.
        /// </summary>
        public List<HistoryReference> References { get; set; } = new List<HistoryReference>();
    }
}
