/*
 * Empty IActionIdentifier marker; its type is the only information it conveys.
 */
namespace Welvidex.Opentree.Application
{
    public class DiscardChangesActionIdentifier : IActionIdentifier
    {

    }
}
