/*
 * Memberless IRightIdentifier that ProductRights pairs with the AuthorDocuments URI.
 */
namespace Welvidex.Opentree.Identity
{
    public class ApplicationDocumentsAuthorRightIdentifier : IRightIdentifier
    {
    }
}
