/*
 * Declares an empty internal class with no members or behaviour.
 */
namespace Welvidex.Opentree.Desktop
{
    internal class PasteContextMenuIdentifier {
    }
}
