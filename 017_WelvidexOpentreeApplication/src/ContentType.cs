/*
 * Content kinds are numbered from 1, so default(ContentType), which is 0, matches no named member.
 */
namespace Welvidex.Opentree.Application
{
    public enum ContentType
    {
        Root = 1,
        Instance = 2,
        Folder = 3,
        Set = 4,
        Document = 5
    }
}
