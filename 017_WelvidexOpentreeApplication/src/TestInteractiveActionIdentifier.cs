/*
 * Declares a stateless IActionIdentifier; instances differ only by reference, holding nothing.
 */
namespace Welvidex.Opentree.Application
{
    public class TestInteractiveActionIdentifier : IActionIdentifier
    {

    }
}
