/*
 * Text match modes: contains (zero), starts with, or ends with.
 */
namespace Welvidex.Opentree.Application
{
    public enum TextMode
    {
        Containing,
        StartingWith,
        EndingWith
    }
}
