/*
 * Holds one settable user id as an int, zero until assigned.
 */
namespace Welvidex.Opentree.Identity
{
    public class AddRoleMemberRequest
    {
        public int UserId { get; set; }
    }
}
