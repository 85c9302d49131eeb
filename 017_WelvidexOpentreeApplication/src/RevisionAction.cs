/*
 * Version change actions used by the revise and copy-to preferences; None is zero.
 */
namespace Welvidex.Opentree.Application
{
    public enum RevisionAction
    {
        None,
        AutoIncrement,
        AutoReset,
        ManualFree,
        ManualRequired,
        AutoGoTo,
        Retain
    }
}
