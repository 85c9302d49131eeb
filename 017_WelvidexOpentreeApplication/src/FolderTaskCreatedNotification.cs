/*
 * Serializable notification about a task started on a folder, with instance, folder and task ids
 * and display text.
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class FolderTaskCreatedNotification : INotification
    {
        public long InstanceId { get; set; }
        public long FolderId { get; set; }
        public string FolderName { get; set; }
        public Guid FolderTaskId { get; set; }
        public Guid UserTaskId { get; set; }
        public string CurrentActionName { get; set; }
        public string Action { get; set; }
        /// <summary>
        /// Composed on each read from CurrentActionName and FolderName; null values concatenate as
        /// empty strings.
        /// </summary>
        public string Context
        {
            get
            {
                return "A new " + CurrentActionName + " was started " + FolderName;
            }
        }
        public string UserDisplayName { get; set; }
    }
}
