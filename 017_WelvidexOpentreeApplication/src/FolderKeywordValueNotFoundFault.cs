/*
 * Empty marker type signalling that a folder keyword value was not found.
 */
namespace Welvidex.Opentree.Application
{
    public class FolderKeywordValueNotFoundFault
    {
    }
}
