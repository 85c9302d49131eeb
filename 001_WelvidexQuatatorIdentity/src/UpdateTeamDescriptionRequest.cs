/*
 * Holds one settable string, which is null until a caller sets it.
 */
namespace Welvidex.Opentree.Identity
{
    public class UpdateTeamDescriptionRequest
    {
        public string Description { get; set; }
    }
}
