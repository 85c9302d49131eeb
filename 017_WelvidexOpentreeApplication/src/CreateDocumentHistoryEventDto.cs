using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A document creation event. SourceFile matters only when CreationMode shows there was a
    /// source.
    /// </summary>
    public class CreateDocumentHistoryEventDto : IHistoryEvent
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
        /// Gets the ID of the folder that the document was created in.
        /// </summary>
        public long FolderId { get; set; }

        /// <summary>
        /// Gets the path of the folder that the document was created into.
        /// </summary>
        public string FolderPath { get; set; }

        /// <summary>
        /// Gets the method used to create the document.
        /// 
        /// Documents are described as new when no source was specified; and created when
        /// there was a source.
        /// </summary>
        public DocumentCreationModeDto CreationMode { get; set; }

        /// <summary>
        /// Gets the file name the document was created from.
        /// </summary>
        public string SourceFile { get; set; }

        /// <summary>
        /// Keywords set at creation, starting as an empty list.
        /// </summary>
        public List<HistoryKeyword> Keywords { get; set; } = new List<HistoryKeyword>();
    }
}
