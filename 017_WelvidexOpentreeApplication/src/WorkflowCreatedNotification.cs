/*
 * Serializable notification for a workflow added to a context, with a constant action label.
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class WorkflowCreatedNotification : INotification
    {
        public long ContextId { get; set; }
        public string ContextName { get; set; }
        public Guid WorkflowId { get; set; }
        public string WorkflowName { get; set; }
        public string Action
        {
            get
            {
                return "New Workflow";
            }
        }
        /// <summary>
        /// Computed on each read; "Approval" in "Site B" gives "Approval added to Site B".
        /// </summary>
        public string Context
        {
            get
            {
                return WorkflowName + " added to " + ContextName;
            }
        }
        public string UserDisplayName { get; set; }
    }
}
