/*
 * Empty marker type signalling that the target folder has been deleted.
 */
namespace Welvidex.Opentree.Application
{
    public class FolderDeletedFault
    {
    }
}
