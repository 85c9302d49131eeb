/*
 * Serializable notification for a renamed workflow, with its previous and new names.
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class WorkflowRenamedNotification : INotification
    {
        public long ContextId { get; set; }
        public string ContextName { get; set; }
        public Guid WorkflowId { get; set; }
        public string WorkflowName { get; set; }
        public string WorkflowPreviousName { get; set; }
        public string Action
        {
            get
            {
                return "Workflow Renamed";
            }
        }
        /// <summary>
        /// Previous name "Approval" and new name "Sign-off" give "Approval renamed to Sign-off";
        /// ContextName is not part of this text, unlike in the stage rename message.
        /// </summary>
        public string Context
        {
            get
            {
                return WorkflowPreviousName + " renamed to " + WorkflowName;
            }
        }
        public string UserDisplayName { get; set; }
    }
}
