using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Dto class for receiving the documents existing in a task.
    /// </summary>
    public class AddDocumentToTaskActionGetResponse
    {
        /// <summary>
        /// Gets or sets the documents.
        /// </summary>
        public List<ExistingDocumentTaskDto> Documents { get; set; }
    }

    /// <summary>
    /// Dto class for document existing in task.
    /// </summary>
    public class ExistingDocumentTaskDto
    {
        /// <summary>
        /// Gets or sets the instance ID.
        /// </summary>
        public long InstanceId { get; set; }

        /// <summary>
        /// Gets or sets the document ID.
        /// </summary>
        public long DocumentId { get; set; }

        /// <summary>
        /// Gets or sets the document name.
        /// </summary>
        public string DocumentName { get; set; }
    }
}
