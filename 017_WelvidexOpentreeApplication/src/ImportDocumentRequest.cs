using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Request to import a document into a folder with a chosen intent and keyword values.
    /// </summary>
    public class ImportDocumentRequest
    {
        /// <summary>
        /// The Instance Id
        /// </summary>
        public long InstanceId { get; set; }
        /// <summary>
        /// The Folder Id
        /// </summary>
        public long FolderId { get; set; }
        /// <summary>
        /// The Intent Id
        /// </summary>
        public long IntentId { get; set; }
        /// <summary>
        /// Keyword values which have been selected
        /// </summary>
        public List<ImportDocumentKeywordValueDto> KeywordValues { get; set; }
    }

    /// <summary>
    /// DTO containing keyword and value information used when importing a document into the system
    /// </summary>
    public class ImportDocumentKeywordValueDto
    {
        /// <summary>
        /// Keyword being given a value during import.
        /// </summary>
        public long KeywordId { get; set; }
        /// <summary>
        /// Defined value chosen for the keyword, as used when Value is not free text.
        /// </summary>
        public long DefinedValueId { get; set; }
        public string Value { get; set; }
    }
}
