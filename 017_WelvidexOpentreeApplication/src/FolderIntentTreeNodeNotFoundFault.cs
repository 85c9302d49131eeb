/*
 * Empty marker type signalling a missing intent tree node for a folder.
 */
namespace Welvidex.Opentree.Application
{
    public class FolderIntentTreeNodeNotFoundFault
    {
    }
}
