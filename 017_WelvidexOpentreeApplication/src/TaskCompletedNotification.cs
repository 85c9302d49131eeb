/*
 * Serializable notification for a finished task on a child item; callers set the Action and user
 * display name.
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class TaskCompletedNotification : INotification
    {
        public long InstanceId { get; set; }
        public long ChildId { get; set; }
        public string ChildName { get; set; }
        public Guid ChildTaskId { get; set; }
        public Guid UserTaskId { get; set; }
        public string Action { get; set; }
        /// <summary>
        /// Fixed text that ignores ChildName and every other property.
        /// </summary>
        public string Context
        {
            get
            {
                return "A task was completed";
            }
        }
        public string UserDisplayName { get; set; }
    }
}
