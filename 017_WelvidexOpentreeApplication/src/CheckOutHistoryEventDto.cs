using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A check-out event. Keywords and References start empty.
    /// </summary>
    public class CheckOutHistoryEventDto : IHistoryEvent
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
        /// Gets the name of the machine on which the document was checked out.
        /// </summary>
        public string MachineName { get; set; }

        /// <summary>
        /// Gets the full path, including the Windows file name, where the file was checked out to.
        /// </summary>
        public string LocalPath { get; set; }

        /// <summary>
        /// Gets the list of keywords.
        /// </summary>
        public List<HistoryKeyword> Keywords { get; set; } = new List<HistoryKeyword>();

        /// <summary>
        /// Gets the list of references.
        /// </summary>
        public List<HistoryReference> References { get; set; } = new List<HistoryReference>();
    }
}
