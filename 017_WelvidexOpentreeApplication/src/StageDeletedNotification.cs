/*
 * Serializable notification for a stage removed from a context; the action label is constant.
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class StageDeletedNotification : INotification
    {
        public long ContextId { get; set; }
        public string ContextName { get; set; }
        public Guid StageId { get; set; }
        public string StageName { get; set; }
        public string Action
        {
            get
            {
                return "Stage Deleted";
            }
        }
        /// <summary>
        /// StageName "Draft" with ContextName "Main" yields "Draft removed from Main"; the text is
        /// computed on every get.
        /// </summary>
        public string Context
        {
            get
            {
                return StageName + " removed from " + ContextName;
            }
        }
        public string UserDisplayName { get; set; }
    }
}
