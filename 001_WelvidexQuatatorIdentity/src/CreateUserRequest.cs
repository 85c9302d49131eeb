/*
 * Wraps a single UserDto, which is null until a caller sets it.
 */
namespace Welvidex.Opentree.Identity
{
    public class CreateUserRequest
    {
        public UserDto NewUser { get; set; }
    }
}
