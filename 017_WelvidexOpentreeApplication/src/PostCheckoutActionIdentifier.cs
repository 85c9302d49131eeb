/*
 * Stateless IActionIdentifier with an empty body; its type is its identity.
 */
namespace Welvidex.Opentree.Application
{
    public class PostCheckoutActionIdentifier : IActionIdentifier
    {

    }
}
