/*
 * Object kinds across the tree, from None (zero) through roots, templates, folders, documents,
 * users, searches and sets.
 */
namespace Welvidex.Opentree.Application
{
    public enum ObjectType
    {
        None,
        Root,
        SpecialFolder,
        Context,
        TemplateGroup,
        Template,
        Instance,
        Folder,
        Document,
        Group,
        User,
        SearchFolder,
        Search,
        FileType,
        Application,
        Documents,
        Set
    }
}
