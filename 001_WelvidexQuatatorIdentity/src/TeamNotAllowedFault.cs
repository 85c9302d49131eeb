/*
 * Memberless class; only its type tells this case apart from others.
 */
namespace Welvidex.Opentree.Identity
{
    public class TeamNotAllowedFault
    {
    }
}
