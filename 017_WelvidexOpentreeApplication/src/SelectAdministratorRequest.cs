namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Request payload for the SelectAdministrator action
    /// </summary>
    public class SelectAdministratorRequest
    {
        /// <summary>
        /// Gets or sets the email address of the identity user
        /// </summary>
        public string Email { get; set; }
    }
}
