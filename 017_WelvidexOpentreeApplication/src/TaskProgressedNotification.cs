/*
 * Serializable notification describing a task's progress on a child item: the child and its type,
 * the current action identifier and action type, and whether it can be cancelled.
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class TaskProgressedNotification : INotification
    {
        public Guid UserTaskId { get; set; }
        public long InstanceId { get; set; }
        public long ChildId { get; set; }
        public string ChildName { get; set; }
        public Guid ChildTaskId { get; set; }
        public ChildType ChildType { get; set; }
        public IActionIdentifier ActionIdentifier { get; set; }
        public ActionTypeDto ActionType { get; set; }
        public bool CanCancel { get; set; }
        public string Action { get; set; }
        /// <summary>
        /// Returns an empty string on every read, whatever the other properties hold.
        /// </summary>
        public string Context
        {
            get
            {
                return "";
            }
        }
        public string UserDisplayName { get; set; }
    }
}
