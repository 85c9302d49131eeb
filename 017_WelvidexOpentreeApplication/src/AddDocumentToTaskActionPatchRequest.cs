using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Dto class for updating the set of documents in the task.
    /// </summary>
    public class AddDocumentToTaskActionPatchRequest
    {
        /// <summary>
        /// Gets or sets the documents to be added to the task.
        /// </summary>
        public List<SelectedObjectDto> DocumentsToAdd { get; set; }

        /// <summary>
        /// Gets or sets the documents to be removed from the task.
        /// </summary>
        public List<SelectedObjectDto> DocumentsToRemove { get; set; }
    }
}
