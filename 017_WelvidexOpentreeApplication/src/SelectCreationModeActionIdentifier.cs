/*
 * Stateless IActionIdentifier whose instances differ only by reference, never by data.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectCreationModeActionIdentifier : IActionIdentifier
    {
    }
}
