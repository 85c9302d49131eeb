/*
 * Paste-special actions: none (zero), auto-increment or auto-reset.
 */
namespace Welvidex.Opentree.Application
{
    public enum PasteSpecialAction
    {
        None,
        AutoIncrement,
        AutoReset
    }
}
