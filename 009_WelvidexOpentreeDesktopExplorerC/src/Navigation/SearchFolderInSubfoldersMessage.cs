/*
 * Payload-free message whose type alone tells handlers what to do.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class SearchFolderInSubfoldersMessage
    {
    }
}
