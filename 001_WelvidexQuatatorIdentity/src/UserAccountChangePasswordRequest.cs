/*
 * Holds an old and a new password string, with no checks here.
 */
namespace Welvidex.Opentree.Identity
{
    public class UserAccountChangePasswordRequest
    {
        public string OldPassword { get; set; }

        public string NewPassword { get; set; }
    }
}
