/*
 * Stateless IActionIdentifier marker; the type itself is its only distinguishing trait.
 */
namespace Welvidex.Opentree.Application
{
    public class SynchroniseAllTasksActionIdentifier : IActionIdentifier
    {

    }
}
