/*
 * Keyword text match modes: exact, negated, contains, prefix or suffix.
 */
namespace Welvidex.Opentree.Application
{
    public enum KeywordMode
    {
        Is,
        IsNot,
        Containing,
        StartingWith,
        EndingWith
    }
}
