/*
 * Paste restriction levels: none by default, restricted, or suppressed.
 */
namespace Welvidex.Opentree.Application
{
    public enum PasteRestriction
    {
        None,
        Restricted,
        Suppressed
    }
}
