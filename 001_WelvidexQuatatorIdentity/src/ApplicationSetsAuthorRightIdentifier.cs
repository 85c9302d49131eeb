/*
 * Memberless IRightIdentifier that ProductRights pairs with the AuthorSets URI.
 */
namespace Welvidex.Opentree.Identity
{
    public class ApplicationSetsAuthorRightIdentifier : IRightIdentifier
    {
    }
}
