/*
 * Serializable notification for a divider removed from a drawer type, with fixed Action text and a
 * Context naming both.
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class DrawerTypeDividerDeletedNotification : INotification
    {
        public Guid DrawerTypeId { get; set; }
        public string DrawerTypeName { get; set; }
        public Guid DividerId { get; set; }
        public string DividerName { get; set; }
        /// <summary>
        /// Carried along but not used by Action or Context.
        /// </summary>
        public string SessionId { get; set; }

        public string Action
        {
            get { return "Divider Deleted"; }
        }

        public string Context
        {
            // With DividerName "A" and DrawerTypeName "B" this yields "Divider A deleted from B".
            get { return "Divider " + DividerName + " deleted from " + DrawerTypeName; }
        }

        public string UserDisplayName { get; set; }
    }
}
