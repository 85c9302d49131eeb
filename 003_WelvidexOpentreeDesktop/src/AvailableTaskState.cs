/*
 * Holds the task-related selection state as plain settable lists. It keeps the chosen task items,
 * the viable tasks for the current path and for each kind of selection (instances, folders, sets,
 * documents), and the user's active tasks.
 */
using Welvidex.Opentree.Desktop.Core.Service;
using Serilog;
using System.Collections.Generic;
using System.Windows;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    public class AvailableTaskState
    {
        /// <summary>
        /// Every list starts empty rather than null, so it can be enumerated at once. A setter may
        /// replace a list with another one.
        /// </summary>
        public IList<TaskItem> SelectedItems { get; set; } = new List<TaskItem>();
        public IList<ViableTaskDto> CurrentPathTasks { get; set; } = new List<ViableTaskDto>();
        public IList<ViableTaskDto> SelectedInstancesTasks { get; set; } = new List<ViableTaskDto>();
        public IList<ViableTaskDto> SelectedFoldersTasks { get; set; } = new List<ViableTaskDto>();
        public IList<ViableTaskDto> SelectedSetsTasks { get; set; } = new List<ViableTaskDto>();
        public IList<ViableTaskDto> SelectedDocumentsTasks { get; set; } = new List<ViableTaskDto>();
        public IList<UserTaskDto> ActiveTasks { get; set; } = new List<UserTaskDto>();
    }
}
