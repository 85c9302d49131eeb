/*
 * Serializable notification for a workflow removed from a context; its action label never changes.
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class WorkflowDeletedNotification : INotification
    {
        public long ContextId { get; set; }
        public string ContextName { get; set; }
        public Guid WorkflowId { get; set; }
        public string WorkflowName { get; set; }
        public string Action
        {
            get
            {
                return "Workflow Deleted";
            }
        }
        /// <summary>
        /// WorkflowName "Approval" and ContextName "Site B" give "Approval removed from Site B".
        /// </summary>
        public string Context
        {
            get
            {
                return WorkflowName + " removed from " + ContextName;
            }
        }
        public string UserDisplayName { get; set; }
    }
}
