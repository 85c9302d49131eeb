/*
 * Holds one settable string, which is null until a caller sets it.
 */
namespace Welvidex.Opentree.Identity
{
    public class UpdateLastNameRequest
    {
        public string LastName { get; set; }
    }
}
