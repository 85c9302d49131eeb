/*
 * Carries a default name and search criteria as plain strings.
 */
namespace Welvidex.Opentree.Application;

public class SaveNewSearchRequest
{
    public string DefaultName { get; set; }
    public string SearchCriteria { get; set; }
}
