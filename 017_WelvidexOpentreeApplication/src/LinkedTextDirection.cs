/*
 * Linked-text directions; Undefined is -1, so the default value 0 is None.
 */
namespace Welvidex.Opentree.Application
{
    public enum LinkedTextDirection
    {
        Undefined = -1,
        None,
        DatabaseToDoc,
        DocToDatabase,
        Prompt
    }
}
