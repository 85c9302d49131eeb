/*
 * Memberless IRightIdentifier that ProductRights pairs with the ManageSecurables URI.
 */
namespace Welvidex.Opentree.Identity
{
    public class SecuritySecurableManageRightIdentifier : IRightIdentifier
    {
    }
}
