/*
 * Serializable notification for a newly added drawer type; Context appends " added" to the name,
 * so Invoices becomes "Invoices added".
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class DrawerTypeCreatedNotification : INotification
    {
        public Guid DrawerTypeId { get; set; }
        public string DrawerTypeName { get; set; }
        public string Action
        {
            get { return "New Drawer Type"; }
        }

        public string Context
        {
            get { return DrawerTypeName + " added"; }
        }

        public string UserDisplayName { get; set; }
    }
}
