/*
 * Memberless IRightIdentifier that ProductRights pairs with the ManageSystem URI.
 */
namespace Welvidex.Opentree.Identity
{
    public class SecuritySystemManageRightIdentifier : IRightIdentifier
    {
    }
}
