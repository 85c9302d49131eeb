/*
 * Serializable notification for a renamed stage, holding the old and new names and the context.
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class StageRenamedNotification : INotification
    {
        public long ContextId { get; set; }
        public string ContextName { get; set; }
        public Guid StageId { get; set; }
        public string StageName { get; set; }
        public string StagePreviousName { get; set; }
        public string Action
        {
            get
            {
                return "Stage Renamed";
            }
        }
        /// <summary>
        /// Example: previous name "Draft", new name "Review" and context "Main" give "Draft renamed
        /// to Review in context 'Main'"; the context name is quoted.
        /// </summary>
        public string Context
        {
            get
            {
                return StagePreviousName + " renamed to " + StageName + " in context '" + ContextName + "'";
            }
        }
        public string UserDisplayName { get; set; }
    }
}
