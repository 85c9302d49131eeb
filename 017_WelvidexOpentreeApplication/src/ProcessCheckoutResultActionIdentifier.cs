/*
 * IActionIdentifier class with no state; the type itself conveys all meaning.
 */
namespace Welvidex.Opentree.Application
{
    public class ProcessCheckoutResultActionIdentifier : IActionIdentifier
    {

    }
}
