namespace Welvidex.Opentree.Identity
{
    /// <summary>
    /// Sent when a user account is deleted; the users list drops the user with this id.
    /// </summary>
    public class UserDeletedNotification : INotification
    {
        public string Action { get; set; }

        public string Context { get; set; }

        public string UserDisplayName { get; set; }

        public long UserId { get; set; }
    }
}
