/*
 * Search criterion contract: produce its search value and report whether it is valid.
 */
namespace Welvidex.Opentree.Application
{
    public interface ICriteriaItem
    {
        string GetSearchValue();
        bool HasValidSearchValue();
    }
}
