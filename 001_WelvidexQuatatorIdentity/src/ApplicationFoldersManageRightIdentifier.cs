/*
 * Memberless IRightIdentifier that ProductRights pairs with the ManageFolders URI.
 */
namespace Welvidex.Opentree.Identity
{
    public class ApplicationFoldersManageRightIdentifier : IRightIdentifier
    {
    }
}
