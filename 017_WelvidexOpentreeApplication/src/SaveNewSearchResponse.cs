/*
 * Returns the properties of the newly saved search, null until set.
 */
namespace Welvidex.Opentree.Application;

public class SaveNewSearchResponse
{
    public SearchProperties SearchProperties { get; set; }
}
