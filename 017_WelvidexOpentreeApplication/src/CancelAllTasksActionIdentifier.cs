/*
 * Memberless IActionIdentifier marker; nothing but the CancelAllTasksActionIdentifier type carries
 * meaning.
 */
namespace Welvidex.Opentree.Application
{
    public class CancelAllTasksActionIdentifier : IActionIdentifier
    {

    }
}
