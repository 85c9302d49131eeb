/*
 * Marker type for IActionIdentifier with no members; its type alone distinguishes it.
 */
namespace Welvidex.Opentree.Application
{
    public class EnqueueCheckoutDownloadActionIdentifier : IActionIdentifier
    {

    }
}
