using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Identifies the uploaded file that replaces the document, and the intent tree node it goes
    /// under.
    /// </summary>
    public class SelectFileForDocumentReplaceActionPostRequest
    {
        /// <summary>
        /// Gets the GUID of the selected file to check in from.
        /// </summary>
        public Guid FileId { get; set; }
        /// <summary>
        /// Gets the intent tree node ID.
        /// </summary>
        public long IntentTreeNodeId { get; set; }
    }
}
