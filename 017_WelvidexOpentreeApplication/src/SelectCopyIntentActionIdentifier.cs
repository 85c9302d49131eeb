/*
 * Declares a memberless IActionIdentifier distinguished solely by its concrete type.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectCopyIntentActionIdentifier : IActionIdentifier
    {
    }
}
