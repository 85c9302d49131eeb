/*
 * Empty IActionIdentifier implementation with no fields; identification relies on type alone.
 */
namespace Welvidex.Opentree.Application
{
    public class TestAutomatedActionIdentifier : IActionIdentifier
    {

    }
}
