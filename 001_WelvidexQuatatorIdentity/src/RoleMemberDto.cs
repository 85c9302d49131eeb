/*
 * Deleted defaults to false, and GetAvailableMembersResponse.Create never sets it.
 */
namespace Welvidex.Opentree.Identity
{
    public class RoleMemberDto
    {
        public long UserId { get; set; }
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
        public bool Deleted { get; set; }
    }
}
