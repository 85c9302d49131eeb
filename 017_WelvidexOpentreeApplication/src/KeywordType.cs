/*
 * Whether a keyword applies to documents (zero) or to folders.
 */
namespace Welvidex.Opentree.Application
{
    public enum KeywordType
    {
        Document, 
        Folder
    }
}
