/*
 * Memberless IRightIdentifier that ProductRights pairs with the ManageDocuments URI.
 */
namespace Welvidex.Opentree.Identity
{
    public class ApplicationDocumentsManageRightIdentifier : IRightIdentifier
    {
    }
}
