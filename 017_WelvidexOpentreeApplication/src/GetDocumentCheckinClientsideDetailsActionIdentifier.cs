/*
 * IActionIdentifier implementation with an empty body, identified purely by its type.
 */
namespace Welvidex.Opentree.Application
{
    public class GetDocumentCheckinClientsideDetailsActionIdentifier : IActionIdentifier
    {

    }
}
