/*
 * Memberless IActionIdentifier implementation; the concrete type is its sole information.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectCopyDocumentActionIdentifier : IActionIdentifier
    {
    }
}
