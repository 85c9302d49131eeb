/*
 * Notification whose Action and Context are set by the caller, carrying a UserDto and a long
 * UserId.
 */
using System;

namespace Welvidex.Opentree.Identity
{
    public class UserCreatedNotification : INotification
    {
        public string Action { get; set; }

        public string Context { get; set; }

        public string UserDisplayName { get; set; }

        public long UserId { get; set; }
        
        public UserDto User { get; set; }
    }
}
