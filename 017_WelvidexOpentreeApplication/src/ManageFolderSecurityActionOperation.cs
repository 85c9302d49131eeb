/*
 * Folder security operations: allow, remove, block or unblock.
 */
namespace Welvidex.Opentree.Application
{
    public enum ManageFolderSecurityActionOperation
    {
        Allow,
        Remove,
        Block,
        Unblock
    }
}
