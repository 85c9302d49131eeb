/*
 * Carries only the path string for the view to be created.
 */
namespace Welvidex.Opentree.Application;

public class CreateViewRequest
{
    public string Path { get; set; }
}
