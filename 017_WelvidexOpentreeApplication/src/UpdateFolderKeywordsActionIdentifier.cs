/*
 * Declares a stateless IActionIdentifier marker carrying nothing beyond its class.
 */
namespace Welvidex.Opentree.Application
{
    public class UpdateFolderKeywordsActionIdentifier : IActionIdentifier
    {

    }
}
