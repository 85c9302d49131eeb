/*
 * Supersession states of a document: not superseded, revised or superseded.
 */
namespace Welvidex.Opentree.Application
{
    public enum Superseded
    {
        NotSuperseded,
        Revised,
        Superseded
    }
}
