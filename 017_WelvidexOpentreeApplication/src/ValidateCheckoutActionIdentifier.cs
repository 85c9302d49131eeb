/*
 * Empty IActionIdentifier marker, meaningful solely through its distinct concrete type.
 */
namespace Welvidex.Opentree.Application
{
    public class ValidateCheckoutActionIdentifier : IActionIdentifier
    {

    }
}
