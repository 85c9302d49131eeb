/*
 * Directions a free revision choice may move: none, forward, backward, or any.
 */
namespace Welvidex.Opentree.Application
{
    public enum RevisionFreeSelect
    {
        None,
        ForwardOnly,
        BackwardOnly,
        AnyDirection
    }
}
