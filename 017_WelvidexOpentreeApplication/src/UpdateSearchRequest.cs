/*
 * Carries the search criteria as a single string.
 */
namespace Welvidex.Opentree.Application;

public class UpdateSearchRequest
{
    public string SearchCriteria { get; set; }
}
