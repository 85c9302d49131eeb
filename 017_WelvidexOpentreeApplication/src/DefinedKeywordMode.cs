/*
 * Defined keyword filter modes: equals, not equals, or any keyword.
 */
namespace Welvidex.Opentree.Application
{
    public enum DefinedKeywordMode
    {
        Is,
        IsNot,
        AnyKeyword
    }
}
