/*
 * Memberless marker implementing IActionIdentifier; its concrete type carries all meaning.
 */
namespace Welvidex.Opentree.Application
{
    public class UpdateDocumentHistoryActionIdentifier : IActionIdentifier
    {

    }
}
