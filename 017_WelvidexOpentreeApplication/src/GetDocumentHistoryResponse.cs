using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Provides the results of a request for the history of a document.
    /// </summary>
    public class GetDocumentHistoryResponse
    {
        /// <summary>
        /// Gets the list of versions of a document, each of which contains
        /// a list of textual events.
        /// </summary>
        public List<DocumentVersionHistory> Versions { get; set; } = new List<DocumentVersionHistory>();
    }

    /// <summary>
    /// Provides a list of action items in the hlistory for an upparticular version.
    /// </summary>
    public class DocumentVersionHistory
    {
        /// <summary>
        /// The document this version entry belongs to. For example, a document without versions
        /// might have DocumentId 42, MajorVersionId 42 and MinorVersonId 0.
        /// </summary>
        public long DocumentId { get; set; }

        /// <summary>
        /// Gets or sets the major version ID (equal to the document ID when
        /// no versions).
        /// </summary>
        public long MajorVersionId { get; set; }

        /// <summary>
        /// Gets or sets the minor version ID (0 when no versions).
        /// </summary>
        public long MinorVersonId { get; set; }

        /// <summary>
        /// Gets or sets the version name.
        /// </summary>
        public string VersionName { get; set; }

        /// <summary>
        /// Gets a list of events of which this was a part.
        /// 
        /// Most actions will have one of these, but some will have more than one - especially
        /// when a bound child is checked out at the same time as the parent.
        /// </summary>
        public List<IHistoryEvent> HistoryEvents { get; set; } = new List<IHistoryEvent>();
    }
}
