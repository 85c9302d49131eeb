/*
 * Stateless IActionIdentifier implementation; any two instances are indistinguishable except by
 * reference.
 */
namespace Welvidex.Opentree.Application
{
    public class DeduplicateAllTasksActionIdentifier : IActionIdentifier
    {

    }
}
