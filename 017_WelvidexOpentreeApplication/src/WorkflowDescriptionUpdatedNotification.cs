/*
 * Serializable notification for a changed workflow description; it carries a context id but no
 * context name.
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class WorkflowDescriptionUpdatedNotification : INotification
    {
        public long ContextId { get; set; }
        public Guid WorkflowId { get; set; }
        public string WorkflowName { get; set; }
        public string Description { get; set; }
        public string Action
        {
            get
            {
                return "Workflow Description Updated";
            }
        }
        /// <summary>
        /// Uses only WorkflowName; for example, "Approval" gives "Approval Description Updated".
        /// The description text itself is not included.
        /// </summary>
        public string Context
        {
            get
            {
                return WorkflowName + " Description Updated";
            }
        }
        public string UserDisplayName { get; set; }
    }
}
