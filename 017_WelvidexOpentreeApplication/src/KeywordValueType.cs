/*
 * Keyword values come either from a defined list or from free entry.
 */
namespace Welvidex.Opentree.Application
{
    public enum KeywordValueType
    {
        Defined,
        FreeEntry
    }
}
