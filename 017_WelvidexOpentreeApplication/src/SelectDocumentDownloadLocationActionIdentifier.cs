/*
 * Memberless IActionIdentifier marker; the class itself is the only meaningful information.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectDocumentDownloadLocationActionIdentifier : IActionIdentifier
    {

    }
}
