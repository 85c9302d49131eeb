/*
 * Declares an empty IActionIdentifier marker; all instances are interchangeable, lacking any
 * fields.
 */
namespace Welvidex.Opentree.Application
{
    public class CreateCopiedFolderActionIdentifier : IActionIdentifier
    {
    }
}
