/*
 * Pairs a long user id with a UserDto; the two are not checked against each other.
 */
namespace Welvidex.Opentree.Identity
{
    public class GetUserResponse
    {
        public long UserId { get; set; }
        public UserDto User { get; set; }
    }
}
