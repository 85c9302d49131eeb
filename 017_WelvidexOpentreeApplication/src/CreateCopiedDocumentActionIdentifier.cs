/*
 * Stateless IActionIdentifier marker whose type is its sole distinguishing trait.
 */
namespace Welvidex.Opentree.Application
{
    public class CreateCopiedDocumentActionIdentifier : IActionIdentifier
    {
    }
}
