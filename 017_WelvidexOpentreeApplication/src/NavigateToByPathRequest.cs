/*
 * Carries a single path string as the navigation target.
 */
namespace Welvidex.Opentree.Application;

public class NavigateToByPathRequest
{
    public string Path { get; set; }
}
