/*
 * Serializable notification for a removed drawer type; Context appends " removed" to the name, so
 * Invoices becomes "Invoices removed".
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class DrawerTypeDeletedNotification : INotification
    {
        public Guid DrawerTypeId { get; set; }
        public string DrawerTypeName { get; set; }

        public string Action
        {
            get { return "Drawer Type Deleted"; }
        }

        public string Context
        {
            get { return DrawerTypeName + " removed"; }
        }

        public string UserDisplayName { get; set; }
    }
}
