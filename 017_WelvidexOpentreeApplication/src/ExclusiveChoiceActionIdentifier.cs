/*
 * Stateless IActionIdentifier class; nothing beyond the type name differentiates its instances.
 */
namespace Welvidex.Opentree.Application
{
    public class ExclusiveChoiceActionIdentifier : IActionIdentifier
    {

    }
}
