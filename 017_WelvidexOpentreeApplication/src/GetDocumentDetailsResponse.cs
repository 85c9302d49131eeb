using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A full details view of one document, with keyword groups starting as an empty list.
    /// DateTimes that are not set stay at DateTime.MinValue.
    /// </summary>
    public class GetDocumentDetailsResponse
    {
        /// <summary>
        /// Gets the document id.
        /// </summary>
        public long DocumentId { get; set; }

        /// <summary>
        /// Gets the filename associated with the document.
        /// </summary>
        public string Filename { get; set; }
        
        /// <summary>
        /// Gets a value indicating whether the document is superseded.
        /// </summary>
        public Superseded Superseded { get; set; }

        /// <summary>
        /// Gets the version name.
        /// </summary>
        public string VersionName { get; set; }

        /// <summary>
        /// Gets the version date and time.
        /// </summary>
        public DateTime VersionDateTime { get; set; }

        /// <summary>
        /// Gets the intent.
        /// </summary>
        public string Intent { get; set; }

        /// <summary>
        /// Gets the IDL group.
        /// </summary>
        public string IDLGroup { get; set; }

        /// <summary>
        /// Gets the created by.
        /// </summary>
        public string CreatedBy { get; set; }

        /// <summary>
        /// Gets the created by date and time.
        /// </summary>
        public DateTime CreatedByDateTime { get; set; }

        /// <summary>
        /// Gets the edited by.
        /// </summary>
        public string EditedBy { get; set; }

        /// <summary>
        /// Gets the edited by date and time.
        /// </summary>
        public DateTime EditedByDateTime { get; set; }

        /// <summary>
        /// Gets the reference.
        /// </summary>
        public string Reference { get; set; }

        /// <summary>
        /// Gets the path.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets the availability.
        /// </summary>
        public Availability Availability { get; set; }

        /// <summary>
        /// Gets the file type.
        /// </summary>
        public string FileType { get; set; }

        /// <summary>
        /// Gets the numbering.
        /// </summary>
        public string Numbering { get; set; }

        /// <summary>
        /// Gets the keyword groups.
        /// </summary>
        public IList<ObjectKeywordGroup> KeywordGroups { get; set; } = new List<ObjectKeywordGroup>();
    }
}
