/*
 * Search criterion holder: default visibility, the criterion item, and a validity check.
 */
namespace Welvidex.Opentree.Application
{
    public interface ICriteriaContainer
    {
        bool VisibleByDefault { get; set; }
        ICriteriaItem CriteriaItem { get; set; }
        bool HasValidSearchValue();
    }
}
