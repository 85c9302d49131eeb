/*
 * Stateless marker implementing IActionIdentifier; no fields, so instances are interchangeable.
 */
namespace Welvidex.Opentree.Application
{
    public class GetDocumentCheckoutClientsideDetailsActionIdentifier : IActionIdentifier
    {

    }
}
