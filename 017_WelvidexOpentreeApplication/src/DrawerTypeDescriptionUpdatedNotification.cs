/*
 * Serializable notification for a changed drawer type description, with fixed Action text and a
 * Context built from the drawer type name.
 */
using System;

namespace Welvidex.Opentree.Application
{
    [Serializable]
    public class DrawerTypeDescriptionUpdatedNotification : INotification
    {
        public Guid DrawerTypeId { get; set; }
        public string DrawerTypeName { get; set; }
        public string Description { get; set; }

        public string Action
        {
            get { return "Drawer Type Description Updated"; }
        }

        public string Context
        {
            // The new Description is carried separately and is not part of this text.
            get { return DrawerTypeName + " Description Updated"; }
        }

        public string UserDisplayName { get; set; }
    }
}
