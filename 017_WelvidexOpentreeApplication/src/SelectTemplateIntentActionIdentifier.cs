/*
 * Empty marker implementing IActionIdentifier, carrying no data, properties or behaviour.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectTemplateIntentActionIdentifier : IActionIdentifier
    {
    }
}
