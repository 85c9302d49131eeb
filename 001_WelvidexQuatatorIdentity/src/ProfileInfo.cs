namespace Welvidex.Opentree.Identity
{
    /// <summary>
    /// A user's profile as the responses read it: e-mail and names.
    /// </summary>
    public class ProfileInfo
    {
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
