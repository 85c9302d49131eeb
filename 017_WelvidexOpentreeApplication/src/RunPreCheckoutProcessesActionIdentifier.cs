/*
 * Empty class implementing IActionIdentifier; all instances are interchangeable, having no fields.
 */
namespace Welvidex.Opentree.Application
{
    public class RunPreCheckoutProcessesActionIdentifier : IActionIdentifier
    {

    }
}
