/*
 * Memberless marker implementing IActionIdentifier, distinguished solely by its concrete type.
 */
namespace Welvidex.Opentree.Application
{
    public class ProcessCheckinResultActionIdentifier : IActionIdentifier
    {

    }
}
