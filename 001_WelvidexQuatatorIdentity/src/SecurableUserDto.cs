namespace Welvidex.Opentree.Identity
{
    /// <summary>
    /// A user who can be given access to a securable, built from the user's profile.
    /// </summary>
    public class SecurableUserDto
    {
        public long UserId { get; set; }
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }

        public SecurableUserDto()
        {
        }

        public SecurableUserDto(ProfileInfo profile)
        {
            UserId = profile.UserId;
            EmailAddress = profile.Email;
            DisplayName = (profile.FirstName + " " + profile.LastName).Trim(' ');
        }
    }
}
