/*
 * Keyword update operations: add, delete or update.
 */
namespace Welvidex.Opentree.Application
{
    public enum UpdateKeywordType
    {
        Add,
        Delete,
        Update
    }
}
