/*
 * Stateless IActionIdentifier implementation; nothing beyond its type distinguishes its instances.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectNumberingActionIdentifier : IActionIdentifier
    {
    }
}
