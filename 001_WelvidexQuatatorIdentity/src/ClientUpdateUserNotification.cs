/*
 * Notification whose Action and Context are set by the caller and which also carries a
 * GetUserResponse; it has no DefaultScope.
 */
using System;

namespace Welvidex.Opentree.Identity {
    public class ClientUpdateUserNotification : INotification {
        public string Action { get; set; }

        public string Context { get; set; }

        public string UserDisplayName { get; set; }

        public int UserId { get; set; }

        public GetUserResponse UserDto { get; set; }
    }
}
