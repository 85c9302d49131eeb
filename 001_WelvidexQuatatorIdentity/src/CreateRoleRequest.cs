/*
 * Two settable strings, with no defaults or checks of their own.
 */
namespace Welvidex.Opentree.Identity
{
    public class CreateRoleRequest
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
