/*
 * IActionIdentifier implementation with no members, identified entirely by its type.
 */
namespace Welvidex.Opentree.Application
{
    public class UpdateReplacedDocumentActionIdentifier : IActionIdentifier
    {

    }
}
