/*
 * Holds one settable string, which is null until a caller sets it.
 */
namespace Welvidex.Opentree.Identity
{
    public class RenameTeamRequest
    {
        public string Name { get; set; }
    }
}
