/*
 * Holds one settable string, which is null until a caller sets it.
 */
namespace Welvidex.Opentree.Identity
{
    public class UpdateInitialsRequest
    {
        public string NewInitials { get; set; }
    }
}
