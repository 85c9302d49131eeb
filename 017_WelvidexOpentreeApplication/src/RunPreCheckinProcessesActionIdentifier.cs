/*
 * Declares a stateless IActionIdentifier whose only distinguishing trait is its type.
 */
namespace Welvidex.Opentree.Application
{
    public class RunPreCheckinProcessesActionIdentifier : IActionIdentifier
    {

    }
}
