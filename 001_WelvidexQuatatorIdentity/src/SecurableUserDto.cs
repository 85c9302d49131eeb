namespace Welvidex.Opentree.Identity
{
    /// <summary>
    /// A user who can be given access to a securable, built from the user's profile the way
    /// GetAvailableMembersResponse builds a role member.
    /// </summary>
    public class SecurableUserDto
    {
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }

        public SecurableUserDto()
        {
        }

        public SecurableUserDto(ProfileInfo profile)
        {
            EmailAddress = profile.Email;
            DisplayName = (profile.FirstName + " " + profile.LastName).Trim(' ');
        }
    }
}
