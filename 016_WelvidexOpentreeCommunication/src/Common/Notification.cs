using System;

namespace Welvidex.Opentree.Communication.Common
{
    /// <summary>
    /// Marked Serializable but, unlike SmtpSettings, has no ProtoContract or member numbers.
    /// NotificationType is a free string, so values are not checked against Email or System. An
    /// unset NotificationId stays Guid.Empty, and the creation time carries whatever DateTime kind
    /// the caller sets.
    /// </summary>
    [Serializable]
    public class Notification
    {
        /// <summary>
        /// The name of the user related to the notification
        /// </summary>
        public string UserDisplayName { get; set; }

        /// <summary>
        /// The payload of the notification
        /// </summary>
        public string Payload { get; set; }

        /// <summary>
        /// The action of the notification
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// The context of the notification
        /// </summary>
        public string Context { get; set; }

        /// <summary>
        /// The identifier of the notification
        /// </summary>
        public Guid NotificationId { get; set; }

        /// <summary>
        /// The date and time of the notification creation
        /// </summary>
        public DateTime NotificationCreationDateTime { get; set; }

        /// <summary>
        /// The type of notification, Email/System
        /// </summary>
        public String NotificationType { get; set; }
    }
}
