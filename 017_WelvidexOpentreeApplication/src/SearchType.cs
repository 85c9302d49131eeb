/*
 * Search kinds: system searches are 0 and user searches are 1.
 */
namespace Welvidex.Opentree.Application
{
    public enum SearchType
    {
        SearchSystem = 0,
        SearchUser = 1
    }
}
