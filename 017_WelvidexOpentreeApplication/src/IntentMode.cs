/*
 * Intent filter modes: is, is not, or any intent.
 */
namespace Welvidex.Opentree.Application
{
    public enum IntentMode
    {
        Is,
        IsNot,
        AnyIntent
    }
}
