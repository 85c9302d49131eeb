/*
 * Holds one long user id, zero until assigned.
 */
namespace Welvidex.Opentree.Identity
{
    public class CreateUserResponse
    {
        public long UserId { get; set; }
    }
}
