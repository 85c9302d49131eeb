/*
 * Declares a memberless IActionIdentifier whose identity rests solely on its type.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectImportIntentsActionIdentifier : IActionIdentifier
    {
    }
}
