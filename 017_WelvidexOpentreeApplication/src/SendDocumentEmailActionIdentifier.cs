/*
 * Memberless IActionIdentifier class identified purely through its concrete type name.
 */
namespace Welvidex.Opentree.Application
{
    public class SendDocumentEmailActionIdentifier : IActionIdentifier
    {

    }
}
