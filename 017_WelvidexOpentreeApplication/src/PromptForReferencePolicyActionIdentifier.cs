/*
 * Empty IActionIdentifier marker; instances carry no fields, properties or behaviour at all.
 */
namespace Welvidex.Opentree.Application
{
    public class PromptForReferencePolicyActionIdentifier : IActionIdentifier
    {

    }
}
