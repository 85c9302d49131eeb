/*
 * Serializable notification for a new stage in a context, with a fixed action label.
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class StageCreatedNotification : INotification
    {
        public long ContextId { get; set; }
        public string ContextName { get; set; }
        public Guid StageId { get; set; }
        public string StageName { get; set; }
        public string Action
        {
            get
            {
                return "New Stage";
            }
        }
        /// <summary>
        /// Rebuilt on each read; for example, "Draft" and "Project A" give "Draft added to Project
        /// A".
        /// </summary>
        public string Context
        {
            get
            {
                return StageName + " added to " + ContextName;
            }
        }
        public string UserDisplayName { get; set; }
    }
}
