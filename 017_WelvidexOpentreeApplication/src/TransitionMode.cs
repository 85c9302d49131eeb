/*
 * Transition filter mode with a single member, Is.
 */
namespace Welvidex.Opentree.Application
{
    public enum TransitionMode
    {
        Is
    }
}
