/*
 * Kinds of child item: instance, folder, set or document.
 */
namespace Welvidex.Opentree.Application
{
    public enum ChildType
    {
        Instance,
        Folder,
        Set,
        Document
    }
}
