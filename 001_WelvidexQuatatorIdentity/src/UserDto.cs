namespace Welvidex.Opentree.Identity
{
    /// <summary>
    /// A user's editable details, as the settings screens read and send them.
    /// </summary>
    public class UserDto
    {
        public string Username { get; set; }
        public string Forename { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string Signature { get; set; }
        public string Email { get; set; }
        public SecurityType SecurityType { get; set; }
        public string Location { get; set; }
        public string LocalPath { get; set; }
        public int DomainId { get; set; }
        public bool Deleted { get; set; }
    }
}
