namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A candidate approver, offered by ID and display name.
    /// </summary>
    public class ApproverUserDto
    {
        /// <summary>
        /// Gets the user ID.
        /// </summary>
        public long UserId { get; set; }

        /// <summary>
        /// Gets the friendly display name of the user. 
        /// </summary>
        public string DisplayName { get; set; }
    }
}
