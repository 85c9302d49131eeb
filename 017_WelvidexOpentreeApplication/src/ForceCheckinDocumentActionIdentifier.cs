/*
 * Empty class implementing IActionIdentifier; carries meaning only through its concrete type.
 */
namespace Welvidex.Opentree.Application
{
    public class ForceCheckinDocumentActionIdentifier : IActionIdentifier
    {

    }
}
