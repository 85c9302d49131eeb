namespace Welvidex.Opentree.Identity
{
    /// <summary>
    /// Every editable field of the user with the given id.
    /// </summary>
    public class UpdateUserRequest
    {
        public long UserId { get; set; }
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
    }
}
