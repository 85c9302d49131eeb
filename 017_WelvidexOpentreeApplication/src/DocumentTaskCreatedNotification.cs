/*
 * Serializable notification about a task started on a document, carrying its instance, folder,
 * document and task ids and display names.
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class DocumentTaskCreatedNotification : INotification
    {
        public long InstanceId { get; set; }
        public long FolderId { get; set; }
        public string FolderName { get; set; }
        public long DocumentId { get; set; }
        public string DocumentName { get; set; }
        public Guid DocumentTaskId { get; set; }
        public Guid UserTaskId { get; set; }
        public string TaskName { get; set; }
        public string CurrentActionName { get; set; }
        public string Action { get; set; }
        /// <summary>
        /// Built on every read; for example, CurrentActionName "Review", DocumentName "A.docx" and
        /// FolderName "Specs" give "A new Review was started on A.docx in Specs". Null parts
        /// concatenate as empty strings.
        /// </summary>
        public string Context
        {
            get
            {
                return "A new "+CurrentActionName+" was started on "+DocumentName+" in "+ FolderName;
            }
        }
        public string UserDisplayName { get; set; }
    }
}
