/*
 * What happens to an attached document on copy: nothing, keep it, or recreate it.
 */
namespace Welvidex.Opentree.Application
{
    public enum DocumentOnCopyToAttachedDocumentOption
    {
        None,
        Retain,
        Recreate
    }
}
