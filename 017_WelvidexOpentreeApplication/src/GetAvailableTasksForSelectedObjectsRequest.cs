using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a request to retrieve a list of available tasks for each type of selected objects.
    /// </summary>
    public class GetAvailableTasksForSelectedObjectsRequest
    {
        /// <summary>
        ///     Holds a list of ids of selected instances.
        /// </summary>
        public List<long> SelectedInstanceIds { get; set; }

        /// <summary>
        ///     Holds a list of ids of selected folders.
        /// </summary>
        public List<SelectedObjectDto> SelectedFolders { get; set; }

        /// <summary>
        ///     Holds a list of ids of selected sets.
        /// </summary>
        public List<SelectedObjectDto> SelectedSets { get; set; }

        /// <summary>
        ///     Holds a list of ids of selected documents.
        /// </summary>
        public List<SelectedObjectDto> SelectedDocuments { get; set; }
    }
}
