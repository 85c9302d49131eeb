/*
 * Serializable notification raised when pending changes to a divider on a drawer type are thrown
 * away; Context names the divider and drawer type.
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class DrawerTypeDividerDiscardedNotification : INotification
    {
        public Guid DrawerTypeId { get; set; }
        public string DrawerTypeName { get; set; }
        public Guid DividerId { get; set; }
        public string DividerName { get; set; }
        /// <summary>
        /// This flag travels with the notification but does not change the Action or Context text.
        /// </summary>
        public bool Deleted { get; set; }

        public string Action
        {
            get { return "Divider Changes Discarded"; }
        }

        public string Context
        {
            get { return "Divider " + DividerName + " changes discarded on " + DrawerTypeName; }
        }

        public string UserDisplayName { get; set; }
    }
}
