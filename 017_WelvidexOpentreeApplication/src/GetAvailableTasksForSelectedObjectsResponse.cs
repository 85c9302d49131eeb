using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    ///     Represents a response to a get available tasks for selected object request.
    /// </summary>
    public class GetAvailableTasksForSelectedObjectsResponse
    {
        /// <summary>
        ///     Holds a list of available tasks for current path.
        /// </summary>
        public List<ViableTaskDto> CurrentPathTasks { get; set; }

        /// <summary>
        ///     Holds a list of available tasks for selected instances.
        /// </summary>
        public List<ViableTaskDto> SelectedInstancesTasks { get; set; }

        /// <summary>
        ///     Holds a list of available tasks for selected folders.
        /// </summary>
        public List<ViableTaskDto> SelectedFoldersTasks { get; set; }

        /// <summary>
        ///     Holds a list of available tasks for selected sets.
        /// </summary>
        public List<ViableTaskDto> SelectedSetsTasks { get; set; }

        /// <summary>
        ///     Holds a list of available tasks for selected documents.
        /// </summary>
        public List<ViableTaskDto> SelectedDocumentsTasks { get; set; }
    }
}
