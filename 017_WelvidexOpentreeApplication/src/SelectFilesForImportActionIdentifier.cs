/*
 * IActionIdentifier marker with an empty body and no state of its own.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectFilesForImportActionIdentifier : IActionIdentifier
    {
    }
}
