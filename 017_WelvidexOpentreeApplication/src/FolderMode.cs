/*
 * Folder filter modes: directly in a folder, or in its subfolders.
 */
namespace Welvidex.Opentree.Application
{
    public enum FolderMode
    {
        In,
        InSubfolders
    }
}
