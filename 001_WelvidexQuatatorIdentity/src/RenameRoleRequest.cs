/*
 * Holds one settable string, which is null until a caller sets it.
 */
namespace Welvidex.Opentree.Identity
{
    public class RenameRoleRequest
    {
        public string Name { get; set; }
    }
}
